// The scenes in build order, laid out in code with only what the scripts find, read or are wired to.
// Blank objects stand for the art.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

static class Scenes
{
	/// <summary>
	/// The order is the build order, so an entry's position is the index a scene is loaded by, and
	/// moving an entry changes which scene each number opens.
	/// </summary>
	public static readonly List<(string name, Action layout)> All = new List<(string name, Action layout)>
	{
		("Boot", Boot),
		("MainMenu", () => { }),
		("LevelSelect", () => { }),
		("Loading", () => Make("Loading").AddComponent<Loading>()),
		("11", Level),
		("LevelCompleted", () => Make("LevelCompleted").AddComponent<LevelCompleted>().CompCanvas = Canvas()),
		("LevelFailed", () => Make("LevelFailed").AddComponent<LevelFailed>().failCanvas = Canvas()),
	};

	/// <summary>
	/// Made once, when Scenes is first used, through Host.Asset, so it is in no scene: a scene load
	/// never removes it, GameObject.Find never returns it, and all enemies of all levels share it.
	/// </summary>
	static readonly GameObject Blast = Host.Asset("Blast");
	/// <summary>
	/// Enemy tags by kind. Level n gives its enemy robot Types[(n - 1) % 3] and its enemy car
	/// Types[n % 3], so level 1 gets Type1 and Type2, level 2 gets Type2 and Type3, and level 3
	/// gets Type3 and Type1.
	/// </summary>
	static readonly string[] Types = { "Type1", "Type2", "Type3" };

	static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
	{
		GameObject made = new GameObject(name) { tag = tag };
		made.transform.parent = parent?.transform;
		// During a layout Host.Wake does nothing, so this sends no Awake; Host.Load wakes every
		// active root and its children once the layout has returned.
		made.SetActive(active);
		return made;
	}

	static GameObject Canvas()
	{
		// Starts hidden and fully transparent, the state from which
		// FadeManager.FadeTransition(canvas) activates it and fades alpha from 0 to 1.
		GameObject canvas = Make("Canvas", active: false);
		canvas.AddComponent<CanvasGroup>().alpha = 0f;
		return canvas;
	}

	static void Launcher(GameObject shooter, string bullet)
	{
		// The projectile asset carries its own name as its tag, so each copy WeaponLauncher.Shoot
		// makes is named, for example, RobotBullet(Clone) and is tagged RobotBullet, the tag that
		// hits are told apart by.
		shooter.AddComponent<WeaponLauncher>().projectile = Host.Asset(bullet, bullet);
	}

	// GlobalGameObject keeps itself and so these children across scene loads.
	static void Boot()
	{
		GameObject global = Make("GlobalGameObject");
		global.AddComponent<GlobalGameObject>();
		GameObject music = Make("MusicManager", global);
		music.AddComponent<MusicManager>();
		AudioSource source = music.AddComponent<AudioSource>();
		source.clip = new AudioClip { name = "music" };
		source.Play();
		GameObject sound = Make("SoundManager", global);
		sound.AddComponent<AudioSource>();
		SoundManager sounds = sound.AddComponent<SoundManager>();
		sounds.clickSound = new AudioClip { name = "click" };
		sounds.transformSound = new AudioClip { name = "transform" };
		Make("FadeManager", global).AddComponent<FadeManager>();
		Make("AdsInAppManager", global).AddComponent<AdsInappManager>();
		Make("CrossPromotion", global).AddComponent<CrossPromotion>();
	}

	static void Level()
	{
		Manger manager = Make("GameManager").AddComponent<Manger>();
		GameObject robot = manager.Robot = Make("Robot", tag: "Player");
		robot.AddComponent<Player>();
		robot.AddComponent<Animation>();
		Launcher(robot, "RobotBullet");
		GameObject car = manager.Car = Make("Car", tag: "Player", active: false);
		Launcher(car, "CarBullet");
		// Index 0 is the robot's point and index 1 the car's; the camera starts on index 0 and
		// moves to index 1 when the robot turns into the car.
		manager.CameraSetting = new[] { Make("RobotCameraPoint", robot), Make("CarCameraPoint", car) };
		// A child of the robot, so it moves with the robot until a transform puts it under the
		// car.
		manager.Mapfollow = Make("MapFollow", robot);
		Make("Camera").AddComponent<SmoothFollow>().target = manager.CameraSetting[0].transform;
		manager.Shutter = Make("Shutter");
		manager.Shutter.AddComponent<Animation>().clip = "shutter";

		GameObject hud = Make("HUD");
		manager.ScoreText = Make("Score", hud).AddComponent<Text>();
		manager.FgHealthBar = Make("HealthBar", hud).AddComponent<Image>();
		manager.ObjectivePopUp = Make("ObjectivePopUp", hud, active: false);
		manager.ObjectiveText = Make("ObjectiveText", manager.ObjectivePopUp).AddComponent<Text>();
		GameObject button = Make("TransformBtn", hud);
		button.AddComponent<Image>();
		manager.TransformBtn = button.AddComponent<Button>();
		manager.TransformImage = new[] { new Sprite { name = "robot" }, new Sprite { name = "car" } };
		manager.RoboBtns = new[] { Make("RoboBtn1", hud), Make("RoboBtn2", hud) };
		manager.CarCanvas = Make("CarCanvas", hud);
		manager.PauseCont = Make("PauseCont", hud, active: false);
		GameObject tutorial = manager.TutorialPanel = Make("TutorialPanel", hud, active: false);
		manager.tutorial1 = Make("Tutorial1", tutorial);
		manager.tutorial2 = Make("Tutorial2", tutorial, active: false);
		manager.tutorial3 = Make("Tutorial3", tutorial, active: false);
		manager.tutorial4 = Make("Tutorial4", tutorial, active: false);
		manager.tutorial5 = Make("Tutorial5", tutorial, active: false);
		// bl_MiniMapItem finds this object by name on Start to hang each enemy's icon under it, so
		// it has to exist and be active.
		Make("MiniMap", hud);

		GameObject levels = Make("Levels");
		// Slot n - 1 holds level n; all twenty are built up front and left inactive.
		manager.Levels = new GameObject[20];
		for (int n = 1; n <= 20; n++)
			manager.Levels[n - 1] = Level(n, levels, robot.transform, car.transform);
	}

	// The enemies start 60 units from the spawn point, out of the 40 at which they shoot.
	static GameObject Level(int n, GameObject levels, Transform robot, Transform car)
	{
		GameObject level = Make("Level" + n, levels, active: false);
		// Levels sit 100 units apart along x, so level 3 spawns at (300, 0, 0).
		Vector3 spawn = new Vector3(100f * n, 0f, 0f);
		Make("SpawnPoint", level).transform.position = spawn;

		// At speed 8 and 60 units out, an enemy heading straight at a robot still on the spawn
		// point closes to 40 in 2.5 seconds.
		GameObject enemyRobot = Enemy("EnemyRobot", level, Types[(n - 1) % 3], spawn + new Vector3(0f, 0f, 60f), 8f);
		NavAgent agent = enemyRobot.AddComponent<NavAgent>();
		enemyRobot.AddComponent<Animation>();
		agent.player = robot;
		agent.Car = car;
		agent.Blast = Blast;
		agent.PatrollingPoints = new[] { Point("RobotPoint1", level, "RobotDestination", spawn + new Vector3(-30f, 0f, 90f)), Point("RobotPoint2", level, "RobotDestination", spawn + new Vector3(30f, 0f, 90f)) };
		Make("RobotEye", enemyRobot).AddComponent<EyeDetection>().EnemyRobot = enemyRobot;

		// The car starts 60 units along x at speed 12, so closing the same 20 units takes about
		// 1.7 seconds; its patrol points are tagged Destination, not RobotDestination.
		GameObject enemyCar = Enemy("EnemyCar", level, Types[n % 3], spawn + new Vector3(60f, 0f, 0f), 12f);
		CarNavAgent carAgent = enemyCar.AddComponent<CarNavAgent>();
		carAgent.PlayerRobot = robot;
		carAgent.Car = car;
		carAgent.Blast = Blast;
		carAgent.PatrollPoint = new[] { Point("CarPoint1", level, "Destination", spawn + new Vector3(90f, 0f, -30f)), Point("CarPoint2", level, "Destination", spawn + new Vector3(90f, 0f, 30f)) };
		carAgent.Tyre = new[] { Make("Tyre1", enemyCar), Make("Tyre2", enemyCar) };
		Make("CarEye", enemyCar).AddComponent<CarEyeDetection>().EnemyCar = enemyCar;
		return level;
	}

	static GameObject Enemy(string name, GameObject level, string type, Vector3 position, float speed)
	{
		// The kind from Types goes in as the tag, so an enemy's tag is Type1, Type2 or Type3.
		GameObject enemy = Make(name, level, type);
		enemy.transform.position = position;
		enemy.AddComponent<NavMeshAgent>().speed = speed;
		Launcher(enemy, "EnemyBullet");
		enemy.AddComponent<bl_MiniMapItem>();
		return enemy;
	}

	static Transform Point(string name, GameObject level, string tag, Vector3 position)
	{
		Transform point = Make(name, level, tag).transform;
		point.position = position;
		return point;
	}
}
