// Engine stand-in, not Unity: the frame loop, game time, input, scenes and saved prefs, and Host,
// the entry through which the start and the tests do the engine's part.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 0.02f;
		/// <summary>The scenes in build order: a name and the code that lays the scene out.</summary>
		public static List<(string name, Action layout)> Scenes = new List<(string name, Action layout)>();
		public static string Scene { get; private set; }
		internal static int frameCount;
		internal static int? next;
		static bool loading;
		static readonly List<(GameObject target, float at)> doomed = new List<(GameObject target, float at)>();

		public static List<GameObject> Roots => GameObject.all.Where(o => o.transform.parent == null).ToList();

		/// <summary>An object that is not in any scene, such as a prefab or a colliding body.</summary>
		public static GameObject Asset(string name, string tag = "Untagged") => new GameObject(name, false) { tag = tag };

		public static void Press(KeyCode key) => Input.key = key;

		public static void Run(float seconds)
		{
			for (int frame = (int)Math.Round(seconds / FrameTime); frame > 0; frame--)
				Frame();
		}

		public static void Frame()
		{
			frameCount++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> live = GameObject.all.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			void Each(Action<MonoBehaviour> step)
			{
				foreach (MonoBehaviour behaviour in live)
					if (behaviour.gameObject.activeInHierarchy)
						step(behaviour);
			}
			Each(b => { if (!b.started) { b.started = true; b.Send("Start"); } });
			Each(b => b.Send("Update"));
			Each(b => b.StepRoutines());
			Each(b => b.Send("LateUpdate"));
			Input.key = null;
			foreach (var due in doomed.Where(d => d.at <= Time.time).ToList())
			{
				doomed.Remove(due);
				due.target?.Remove();
			}
			if (next is int index)
				Load(index);
		}

		static void Load(int index)
		{
			next = null;
			foreach (GameObject root in Roots)
				if (!root.kept)
					root.Remove();
			Scene = Scenes[index].name;
			loading = true;
			Scenes[index].layout();
			loading = false;
			foreach (GameObject root in Roots)
				Wake(root);
		}

		/// <summary>Awake, once, for each behaviour of an object that is now active, and its children.</summary>
		internal static void Wake(GameObject target)
		{
			if (loading || !target.activeInHierarchy)
				return;
			foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
				if (!behaviour.awake && !target.destroyed)
				{
					behaviour.awake = true;
					behaviour.Send("Awake");
				}
			foreach (Transform child in target.transform)
				Wake(child.gameObject);
		}

		internal static void DestroyAt(GameObject target, float at) => doomed.Add((target, at));

		/// <summary>Back to a fresh install: no objects, no prefs, time at 0.</summary>
		public static void Reset()
		{
			foreach (GameObject root in Roots)
				root.Remove();
			doomed.Clear();
			next = null;
			Input.key = null;
			Time.time = 0f;
			Time.timeScale = 1f;
			PlayerPrefs.Clear();
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Input
	{
		internal static KeyCode? key;

		public static bool GetKeyDown(KeyCode code) => key == code;
	}

	public static class Random
	{
		static readonly System.Random source = new System.Random();

		public static int Range(int min, int max) => source.Next(min, max);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		public static float GetStreamProgressForLevel(int levelIndex) => levelIndex < Host.Scenes.Count ? 1f : 0f;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	/// <summary>Kept in a plain text file in the working folder, one key=value a line.</summary>
	public static class PlayerPrefs
	{
		const string path = "PlayerPrefs.txt";
		static Dictionary<string, string> saved;
		static Dictionary<string, string> values => saved ??= File.Exists(path) ? File.ReadLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();

		public static bool HasKey(string key) => values.ContainsKey(key);
		public static int GetInt(string key) => values.TryGetValue(key, out string value) ? int.Parse(value) : 0;
		public static float GetFloat(string key) => values.TryGetValue(key, out string value) ? float.Parse(value) : 0f;
		public static void SetInt(string key, int value) => values[key] = value.ToString();
		public static void SetFloat(string key, float value) => values[key] = value.ToString();
		public static void Save() => File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));

		internal static void Clear()
		{
			saved = new Dictionary<string, string>();
			File.Delete(path);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>A load takes effect at the end of the frame.</summary>
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) => Host.next = sceneBuildIndex;
		public static void LoadScene(string sceneName) => Host.next = Host.Scenes.FindIndex(s => s.name == sceneName);
	}
}
