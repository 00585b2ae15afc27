using UnityEngine;

/// <summary>
/// The music on this object's AudioSource: levels pause it, the pause panel and the result screens
/// resume it.
/// </summary>
public class MusicManager : MonoBehaviour
{
	public void pauseMusic()
	{
		GetComponent<AudioSource>().Pause();
	}

	public void resumeMusic()
	{
		GetComponent<AudioSource>().UnPause();
	}
}
