// Engine stand-in, not Unity: the values and parts that the scripts use (vectors, colours, animation,
// audio, UI, the navigation agent, collisions). Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Escape }

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	public record struct Quaternion(float x, float y, float z, float w)
	{
		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		/// <summary>Turns about z, then x, then y, in degrees.</summary>
		public static Quaternion Euler(float x, float y, float z) => Turn(y, 0f, 1f, 0f) * Turn(x, 1f, 0f, 0f) * Turn(z, 0f, 0f, 1f);

		static Quaternion Turn(float degrees, float x, float y, float z)
		{
			double half = degrees * Math.PI / 360;
			float sin = (float)Math.Sin(half);
			return new Quaternion(x * sin, y * sin, z * sin, (float)Math.Cos(half));
		}
	}

	public record struct Color(float r, float g, float b, float a)
	{
		public static Color red => new Color(1f, 0f, 0f, 1f);
		public static Color yellow => new Color(1f, 0.92f, 0.016f, 1f);
		public static Color green => new Color(0f, 1f, 0f, 1f);
		public static Color white => new Color(1f, 1f, 1f, 1f);

		public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		/// <summary>
		/// A settable field here, which only Play, Pause and UnPause change; Unity's isPlaying is a
		/// read-only property.
		/// </summary>
		public bool isPlaying;

		public void Play() => isPlaying = true;
		public void Pause() => isPlaying = false;
		public void UnPause() => isPlaying = true;
	}

	/// <summary>Holds the name of the clip that plays; Play() plays the default one.</summary>
	public class Animation : Component
	{
		public string clip;
		public bool isPlaying;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		/// <summary>
		/// Always returns true here; Unity returns false when there is no default clip, or no clip
		/// of the given name, to play.
		/// </summary>
		public bool Play() => isPlaying = true;

		public bool Play(string animation)
		{
			clip = animation;
			return isPlaying = true;
		}

		/// <summary>
		/// An unknown name gets a new state here, where Unity returns null.
		/// </summary>
		public AnimationState this[string name] => states.TryGetValue(name, out AnimationState state) ? state : states[name] = new AnimationState();
	}

	public class AnimationState
	{
		public float speed = 1f;
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
	}

	public class Collider : Component { }

	public class Collision
	{
		public GameObject gameObject;
	}
}

namespace UnityEngine.AI
{
	/// <summary>Goes straight at its destination at its speed, each frame, until within stoppingDistance.</summary>
	public class NavMeshAgent : MonoBehaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		Vector3? target;

		public Vector3 destination { get => target ?? transform.position; set => target = value; }
		public float remainingDistance => (destination - transform.position).magnitude;

		void Update()
		{
			float remaining = remainingDistance;
			if (remaining > stoppingDistance)
				transform.position += (destination - transform.position) * (Math.Min(speed * Time.deltaTime, remaining) / remaining);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public float fillAmount = 1f;
		public Color color = Color.white;
		public Sprite overrideSprite;
	}

	public class Button : Component
	{
		public Image image => GetComponent<Image>();
	}
}
