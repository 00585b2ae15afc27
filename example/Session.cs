// The engine's part of a player's session: each typed command becomes the input that the engine
// would give the scripts, then one frame runs. The commands are listed in the README.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Session
{
	public static void Start()
	{
		Host.Scenes = Scenes.All;
		SceneManager.LoadScene(0);
		// Scene 0 is laid out at the end of the first frame and started in the second.
		Host.Frame();
		Host.Frame();
	}

	/// <summary>
	/// Reads until ReadLine returns null at end of input. Blank lines run no frame, and every other
	/// line runs exactly one frame after its command, so a scene load that a command asks for
	/// happens at the end of that frame.
	/// </summary>
	public static void Run(TextReader input)
	{
		for (string line = input.ReadLine(); line != null; line = input.ReadLine())
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			Command(words);
			Host.Frame();
		}
	}

	static void Command(string[] words)
	{
		string arg = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			// When a guard fails, matching goes on to the later cases. So "play x" has two words
			// and reaches the name-and-message case.
			case "play" when words.Length == 2 && int.TryParse(arg, out int level):
				Play(level);
				break;
			case "key" when words.Length == 2 && Enum.TryParse(arg, out KeyCode key):
				Host.Press(key);
				break;
			case "wait" when words.Length == 2 && float.TryParse(arg, out float seconds):
				// Host.Run runs round(seconds / 0.02) frames, so "wait 1" runs 50 frames, and Run
				// then adds one more.
				Host.Run(seconds);
				break;
			case "show" when words.Length == 1:
				Console.WriteLine("scene " + Host.Scene);
				foreach (GameObject root in Host.Roots)
					Show(root.transform, "  ");
				break;
			case "hit" when words.Length == 3:
				// The body is a sceneless asset whose name and tag are both the third word. For
				// example, "hit Player EnemyBullet" gives Player a collision with an
				// EnemyBullet-tagged body.
				Find(arg)?.SendMessage("OnCollisionEnter", new Collision { gameObject = Host.Asset(words[2], words[2]) });
				break;
			case "enter" when words.Length == 3:
				Find(arg)?.SendMessage("OnTriggerEnter", Host.Asset(words[2], words[2]).AddComponent<Collider>());
				break;
			// Any other two-word line is an object name and a message to send to it with no
			// argument.
			case var name when words.Length == 2:
				Find(name)?.SendMessage(arg);
				break;
			default:
				Console.WriteLine("unknown command: " + string.Join(" ", words));
				break;
		}
	}

	// The level-select menu's button; that menu's script is not part of this code.
	static void Play(int level)
	{
		// A missing lock key reads as 0, so a level with no saved lock is playable.
		if (level < 1 || level > 20)
			Console.WriteLine("there is no level " + level);
		else if (PlayerPrefs.GetInt("Level" + level + "Locked") != 0)
			Console.WriteLine("level " + level + " is locked");
		else
		{
			// The level is saved before scene 3 is asked for, and that scene loads at the end of
			// the next frame.
			PlayerPrefs.SetInt("levelSelected", level);
			SceneManager.LoadScene(3);
		}
	}

	static GameObject Find(string name)
	{
		GameObject found = GameObject.Find(name);
		if (found == null)
			Console.WriteLine("no active object named " + name);
		return found;
	}

	static void Show(Transform shown, string indent)
	{
		// Returning here also skips every child, so nothing under an inactive object is printed.
		if (!shown.gameObject.activeSelf)
			return;
		string seen = "";
		if (shown.GetComponent<Text>() is Text text)
			seen += " text \"" + text.text + "\"";
		if (shown.GetComponent<Image>() is Image image)
			seen += " fill " + image.fillAmount + " colour " + image.color + (image.overrideSprite ? " sprite " + image.overrideSprite.name : "");
		if (shown.GetComponent<Animation>() is Animation animation && animation.isPlaying)
			seen += " plays " + animation.clip;
		if (shown.GetComponent<AudioSource>() is AudioSource audio && audio.isPlaying)
			seen += " plays " + audio.clip.name;
		if (shown.GetComponent<CanvasGroup>() is CanvasGroup group)
			seen += " alpha " + group.alpha;
		Console.WriteLine(indent + shown.name + seen);
		foreach (Transform child in shown)
			Show(child, indent + "  ");
	}
}
