using UnityEngine;

/// <summary>
/// Plays the button click and the transform sound on this object's AudioSource.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public AudioClip clickSound, transformSound;

	public void playSound()
	{
		Play(clickSound);
	}

	public void playTransformSound()
	{
		Play(transformSound);
	}

	void Play(AudioClip clip)
	{
		AudioSource source = GetComponent<AudioSource>();
		source.clip = clip;
		source.Play();
	}
}
