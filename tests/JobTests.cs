/*
 * Drives the game as a player would, one test at a time: each test starts from Host.Reset and
 * Session.Start, feeds lines of text through Session.Run and then checks the console output and
 * the live objects. The helpers only build lists of lines such as play, wait, key, hit and enter,
 * and lines that name an object and a method. Waits are counted in frames of 0.02 seconds scaled
 * by Time.timeScale. The engine's objects, time and prefs are static and shared by every test, so
 * the assembly attribute turns off parallel tests.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One session a job of shared/JOBS.md, each from a fresh install through the start's scenes and
/// command reader, then the rules that the jobs rest on.
/// </summary>
public class JobTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test begins with no objects, no saved
	/// prefs and time at 0, and then lays out the first scene.
	/// </summary>
	public JobTests()
	{
		Host.Reset();
		Session.Start();
	}

	/// <summary>
	/// Points the console at a new writer on each call, so the returned log holds only what these
	/// commands printed, including the stubs' Debug.Log lines about ads.
	/// </summary>
	static string Run(params string[] commands)
	{
		StringWriter log = new StringWriter();
		System.Console.SetOut(log);
		Session.Run(new StringReader(string.Join("\n", commands)));
		return log.ToString();
	}

	/// <summary>
	/// GameObject.Find sees only active objects, so outside the level scene, where there is no
	/// GameManager, this throws.
	/// </summary>
	static Manger Manager => GameObject.Find("GameManager").GetComponent<Manger>();
	static GameObject Find(string name) => GameObject.Find(name);
	/// <summary>
	/// Unlike Find, this looks at every root whether active or not; copies made by Instantiate are
	/// roots, and a destroyed one has already left the list.
	/// </summary>
	static bool Exists(string name) => Host.Roots.Any(o => o.name == name);
	static AudioSource Audio(string name) => Find(name).GetComponent<AudioSource>();
	static string[] Hits(string target, string tag, int count) => Enumerable.Repeat("hit " + target + " " + tag, count).ToArray();
	/// <summary>
	/// The 0.1 second wait is five frames: a load asked for takes effect only at the end of a
	/// frame, and the frames after it run Start in the new scene.
	/// </summary>
	static string[] Start(int level, params string[] then) => new[] { "play " + level, "wait 0.1" }.Concat(then).ToArray();
	/// <summary>
	/// Ten hits with each body's bullet kill both enemies of the level.
	/// </summary>
	static string[] Clear(int level) => Start(level, Hits("EnemyRobot", "RobotBullet", 10).Concat(Hits("EnemyCar", "CarBullet", 10)).ToArray());
	/// <summary>
	/// The 4.2 seconds cover the three-second delay before the result scene and the one-second fade
	/// that FadeManager defaults to, so the screen's canvas is fully shown when the assertions run.
	/// </summary>
	static string[] Finish(string screen) => (screen == "LevelCompleted" ? Clear(1) : Start(1, Hits("Robot", "EnemyBullet", 10))).Append("wait 4.2").ToArray();

	[Fact]
	public void FirstRunWritesTheDefaultsOncePerInstallAndKeepsOneGlobalObject()
	{
		// A fresh install gets level10Time 500 and locks every level but the first, with 0 meaning
		// unlocked and 1 locked.
		Assert.Equal(500f, PlayerPrefs.GetFloat("level10Time"));
		Assert.Equal(new[] { 0, 1, 1 }, new[] { 1, 2, 20 }.Select(n => PlayerPrefs.GetInt("Level" + n + "Locked")));
		PlayerPrefs.SetInt("Level2Locked", 0);
		Object.DestroyImmediate(Find("GlobalGameObject")); // the game quits; the install stays
		// Starting twice more must not write the defaults over the unlock made above, nor leave a
		// second GlobalGameObject once a level is played.
		Session.Start();
		Session.Start();
		Run("play 1", "wait 0.1");
		Assert.Equal(0, PlayerPrefs.GetInt("Level2Locked"));
		Assert.Single(Host.Roots, o => o.name == "GlobalGameObject");
	}

	[Fact]
	public void LoadingAsksForAnAdThenLoadsTheLevelAtFullSpeed()
	{
		string log = Run("play 1", "wait 1", "key Escape", "play 1", "wait 0.1");
		Assert.Equal(3, Regex.Matches(log, "Interstitial ad").Count); // two loadings and the pause
		Assert.Equal("11", Host.Scene);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void LevelStartShowsTheSelectedLevelWithTheRobotOnItsSpawnPoint()
	{
		PlayerPrefs.SetInt("Level3Locked", 0);
		Run(Start(3));
		Manger manager = Manager;
		// A level pauses the music and opens with the shutter, the car's controls and the tutorial
		// hidden.
		Assert.False(Audio("MusicManager").isPlaying || manager.Shutter.activeSelf || manager.CarCanvas.activeSelf || manager.TutorialPanel.activeSelf);
		Assert.Equal("Level3", manager.Levels.Single(l => l.activeSelf).name);
		Assert.Equal(Find("SpawnPoint").transform.position, manager.Robot.transform.position);
		Assert.Matches("^ KILL  [0-9]+ ENEMIES $", manager.ObjectiveText.text);
		Assert.True(manager.ObjectivePopUp.activeSelf);
	}

	[Fact]
	public void HudShowsTheScoreAndTheHealthBar()
	{
		Run(Start(1, Hits("EnemyRobot", "RobotBullet", 10).Concat(Hits("Robot", "EnemyBullet", 3)).ToArray()));
		Assert.Equal(" 1/ 2", Manager.ScoreText.text);
		// Three hits of 0.1 from 1 give about 0.7; the float steps don't land on it exactly, hence
		// the three decimal places.
		Assert.Equal(0.7f, Manager.FgHealthBar.fillAmount, 3);
		Assert.Equal(Color.green, Manager.FgHealthBar.color);
	}

	[Theory]
	[InlineData(0.1f, 0.4f, "green")]
	[InlineData(0.1f, 0.39f, "yellow")]
	[InlineData(0.5f, 0.19f, "red")]
	public void HealthBarIsGreenFromPointFourYellowBelowAndRedBelowPointTwo(float before, float health, string colour)
	{
		Run(Start(1));
		// A first health and a few frames come before the tested value, so the colour has to
		// follow the second value, as with 0.5, which gives green, and then 0.19, which gives red.
		Manager.playerHealth = before;
		Run("wait 0.1");
		Manager.playerHealth = health;
		Run("wait 0.1");
		// The expected colour is the Color static property whose name the row gives.
		Assert.Equal(typeof(Color).GetProperty(colour).GetValue(null), Manager.FgHealthBar.color);
	}

	[Fact]
	public void TransformTurnsTheRobotIntoTheCarAndBackAtTheCommentedTimes()
	{
		// Timeline of a transform: after 1 second the shutter is down and the transform sound has
		// played, at 1.5 seconds neither body is active and the camera follows the car's point,
		// and by 2.5 seconds the car stands. Turning back follows the same steps, which is why
		// other tests wait 2.6 seconds after a transform.
		Run(Start(1, "GameManager Transform", "wait 1"));
		Manger manager = Manager;
		Assert.True(manager.Shutter.activeSelf);
		Assert.Equal("transform", Audio("SoundManager").clip.name);
		Assert.False(manager.Switching || manager.RoboBtns[0].activeSelf || manager.Robot.GetComponent<Player>().grounded);
		Run("wait 0.5");
		Assert.True(manager.Switching && !manager.Robot.activeSelf && !manager.Car.activeSelf);
		Assert.Equal(manager.CameraSetting[1].transform, Find("Camera").GetComponent<SmoothFollow>().target);
		Run("wait 1");
		Assert.True(manager.Car.activeSelf && manager.CarCanvas.activeSelf && !manager.Shutter.activeSelf);
		Assert.Equal("car", manager.TransformBtn.image.overrideSprite.name);
		Assert.Equal(manager.Car.transform, manager.Mapfollow.transform.parent);
		Run("GameManager Transform", "wait 1");
		Assert.True(manager.Switching && manager.RoboBtns[0].activeSelf && !manager.CarCanvas.activeSelf);
		Assert.Equal("robot", manager.TransformBtn.image.overrideSprite.name);
		Run("wait 0.5");
		Assert.True(manager.Robot.activeSelf && !manager.Car.activeSelf && !manager.Switching && manager.Robot.GetComponent<Player>().grounded);
		Assert.Equal(manager.Robot.transform, manager.Mapfollow.transform.parent);
		Run("wait 1");
		Assert.False(manager.Shutter.activeSelf);
	}

	[Fact]
	public void FireShootsWithTheActiveBody()
	{
		Run(Start(1, "GameManager Fire"));
		Assert.True(Exists("RobotBullet(Clone)"));
		Assert.Equal("shoot", Manager.Robot.GetComponent<Animation>().clip);
		Run("GameManager Transform", "wait 2.6", "GameManager Fire");
		Assert.True(Exists("CarBullet(Clone)"));
	}

	[Fact]
	public void EscapePausesAndResumeGoesOn()
	{
		Run(Start(1));
		string log = Run("key Escape");
		// While paused the time scale is 0 and the music plays under the pause panel; Resume
		// undoes both.
		Assert.True(Manager.PauseCont.activeSelf && Audio("MusicManager").isPlaying && Time.timeScale == 0f);
		Assert.Contains("Interstitial ad", log);
		Run("GameManager Resume");
		Assert.False(Manager.PauseCont.activeSelf || Audio("MusicManager").isPlaying || Time.timeScale == 0f);
	}

	[Fact]
	public void ReplayAndMenuLeaveThePausedLevelAtFullSpeed()
	{
		// Replay from the pause reloads the level scene with the time scale back at 1, and the
		// button plays the click.
		Run(Start(1, "key Escape", "GameManager Replay", "wait 0.1"));
		Assert.True(Host.Scene == "11" && !Manager.PauseCont.activeSelf && Time.timeScale == 1f);
		Assert.Equal("click", Audio("SoundManager").clip.name);
		Run("key Escape", "GameManager Menu");
		Assert.True(Host.Scene == "MainMenu" && Time.timeScale == 1f);
	}

	[Fact]
	public void TutorialTurnsFivePagesThenClosesAndOkHidesTheObjective()
	{
		Run(Start(1, "GameManager NextBtn", "GameManager NextBtn", "GameManager NextBtn", "GameManager NextBtn"));
		Manger manager = Manager;
		Assert.True(manager.TutorialPanel.activeSelf && manager.tutorial5.activeSelf && !manager.tutorial4.activeSelf);
		Run("GameManager NextBtn", "GameManager OKBtn");
		Assert.False(manager.TutorialPanel.activeSelf || manager.ObjectivePopUp.activeSelf);
	}

	[Fact]
	public void KillingEveryEnemyCompletesTheLevelAfterThreeSeconds()
	{
		// Both enemies die 0.1 seconds in. The level scene is still on 2.8 seconds after the last
		// hit, and the result scene is on by 3.1 seconds.
		Run(Clear(1).Append("wait 2.8").ToArray());
		Assert.Equal("11", Host.Scene);
		Run("wait 0.3");
		Assert.Equal("LevelCompleted", Host.Scene);
	}

	[Fact]
	public void TenEnemyBulletsKillTheRobotAndFailTheLevelAfterThreeSeconds()
	{
		// Nine hits leave the robot alive; the tenth kills it, and the result scene follows after
		// the same three-second delay as for a cleared level.
		Run(Start(1, Hits("Robot", "EnemyBullet", 9)));
		Assert.True(Manager.Robot.GetComponent<Player>().isAlive);
		Run("hit Robot EnemyBullet", "wait 2.8");
		Assert.False(Manager.isalive || Manager.Robot.GetComponent<Player>().isAlive);
		Assert.Equal("11", Host.Scene);
		Run("wait 0.3");
		Assert.Equal("LevelFailed", Host.Scene);
	}

	[Fact]
	public void TheDeadRobotNeitherFiresNorTransforms()
	{
		Run(Start(1, Hits("Robot", "EnemyBullet", 10).Concat(new[] { "GameManager Fire", "GameManager Transform", "wait 2" }).ToArray()));
		Assert.False(Exists("RobotBullet(Clone)"));
		Assert.True(Manager.Robot.activeSelf && !Manager.Switching);
	}

	/// <summary>
	/// The ninth hit leaves the dead count at 0; the tenth raises it to 1 and leaves a Blast copy
	/// among the roots.
	/// </summary>
	static void KillWithTenHits(string enemy, string bullet)
	{
		Run(Hits(enemy, bullet, 9));
		Assert.Equal(0, Manager.DeadEnemies);
		Run("hit " + enemy + " " + bullet);
		Assert.Equal(1, Manager.DeadEnemies);
		Assert.True(Exists("Blast(Clone)"));
	}

	[Fact]
	public void TenRobotBulletsKillAnEnemyRobot()
	{
		Run(Start(1));
		KillWithTenHits("EnemyRobot", "RobotBullet");
		Assert.Equal("die_back", Find("EnemyRobot").GetComponent<Animation>().clip);
		Run("wait 0.5");
		Assert.Null(Find("EnemyRobot"));
		Assert.Null(Find("EnemyRobot icon"));
	}

	[Fact]
	public void TenCarBulletsKillAnEnemyCarWhoseTyresTurn()
	{
		Run(Start(1));
		Transform tyre = Find("Tyre1").transform;
		Quaternion before = tyre.localRotation;
		KillWithTenHits("EnemyCar", "CarBullet");
		Assert.NotEqual(before, tyre.localRotation);
		Run("wait 0.5");
		Assert.Null(Find("EnemyCar"));
		Assert.Null(Find("EnemyCar icon"));
	}

	[Theory]
	[InlineData(2, "EnemyRobot", "RobotPoint", "RobotDestination")]
	[InlineData(1, "EnemyCar", "CarPoint", "Destination")]
	public void Type2EnemiesHeadForAPatrolPointAndPickAnotherAtEach(int level, string enemy, string point, string tag)
	{
		// Level 2's enemy robot and level 1's enemy car are the Type2 ones, by the Types rule in
		// Scenes. Moving the destination to zero and then sending the trigger with the patrol tag
		// shows that reaching a point picks one of the two points again.
		PlayerPrefs.SetInt("Level" + level + "Locked", 0);
		Run(Start(level));
		NavMeshAgent agent = Find(enemy).GetComponent<NavMeshAgent>();
		Vector3[] points = { Find(point + "1").transform.position, Find(point + "2").transform.position };
		Assert.Contains(agent.destination, points);
		agent.destination = Vector3.zero;
		Run("enter " + enemy + " " + tag);
		Assert.Contains(agent.destination, points);
	}

	[Theory]
	[InlineData(3, "EnemyRobot", "run", "shoot", 0.3f)]
	[InlineData(2, "EnemyCar", null, null, null)]
	public void Type3EnemiesChaseTheActiveBodyAndShootWithinForty(int level, string enemy, string far, string near, float? shootSpeed)
	{
		// Level 3's enemy robot and level 2's enemy car are Type3. The car has no Animation, so
		// its row expects nulls from the null-conditional reads. Each enemy starts 60 units out
		// and is within 40 and shooting after 3 seconds; after a transform it chases the car
		// instead.
		PlayerPrefs.SetInt("Level" + level + "Locked", 0);
		Run(Start(level));
		NavMeshAgent agent = Find(enemy).GetComponent<NavMeshAgent>();
		Animation animation = agent.GetComponent<Animation>();
		Assert.Equal(Manager.Robot.transform.position, agent.destination);
		Assert.True(agent.remainingDistance > 40f && !Exists("EnemyBullet(Clone)"));
		Assert.Equal(far, animation?.clip);
		Run("wait 3");
		Assert.True(agent.remainingDistance <= 40f && Exists("EnemyBullet(Clone)"));
		Assert.Equal(near, animation?.clip);
		Assert.Equal(shootSpeed, animation?["shoot"].speed);
		Run("GameManager Transform", "wait 2.6");
		Assert.Equal(Manager.Car.transform.position, agent.destination);
	}

	[Theory]
	[InlineData(1, "EnemyRobot", "hit EnemyRobot RobotBullet")]
	[InlineData(1, "EnemyRobot", "enter RobotEye Player")]
	[InlineData(3, "EnemyCar", "hit EnemyCar CarBullet")]
	[InlineData(3, "EnemyCar", "enter CarEye Player")]
	public void AHitOrTheSightTriggerSetsAnIdleEnemyOnTheRobot(int level, string enemy, string command)
	{
		// Level 1's robot and level 3's car are Type1, and after half a second neither is yet
		// heading for the robot.
		PlayerPrefs.SetInt("Level" + level + "Locked", 0);
		Run(Start(level, "wait 0.5"));
		NavMeshAgent agent = Find(enemy).GetComponent<NavMeshAgent>();
		Assert.NotEqual(Manager.Robot.transform.position, agent.destination);
		Run(command);
		Assert.Equal(Manager.Robot.transform.position, agent.destination);
	}

	[Fact]
	public void LevelCompletedScreenUnlocksTheNextLevelAndNextMissionPlaysIt()
	{
		string log = Run(Finish("LevelCompleted"));
		Assert.True(Audio("MusicManager").isPlaying);
		Assert.Equal(1f, Find("Canvas").GetComponent<CanvasGroup>().alpha);
		Assert.Equal(0, PlayerPrefs.GetInt("Level2Locked"));
		Assert.Contains("Cross-promotion", log);
		Run("LevelCompleted nextMissionClicked", "wait 0.1");
		Assert.Equal("Level2", Manager.Levels.Single(l => l.activeSelf).name);
	}

	[Fact]
	public void NextMissionAfterTheLastLevelStaysAtTwenty()
	{
		PlayerPrefs.SetInt("Level20Locked", 0);
		// Level 20 has no level after it, so next mission plays it again.
		Run(Clear(20).Concat(new[] { "wait 3.2", "LevelCompleted nextMissionClicked", "wait 0.1" }).ToArray());
		Assert.Equal("Level20", Manager.Levels.Single(l => l.activeSelf).name);
	}

	[Fact]
	public void LevelFailedScreenFadesInWithMusicAndAds()
	{
		string log = Run(Finish("LevelFailed"));
		Assert.Equal("LevelFailed", Host.Scene);
		Assert.True(Audio("MusicManager").isPlaying);
		Assert.Equal(1f, Find("Canvas").GetComponent<CanvasGroup>().alpha);
		Assert.Contains("Cross-promotion", log);
	}

	[Theory]
	[InlineData("LevelCompleted", "mainMenuClicked", "MainMenu")]
	[InlineData("LevelCompleted", "replayClicked", "11")]
	[InlineData("LevelCompleted", "moreAppsClicked", "LevelCompleted")]
	[InlineData("LevelFailed", "mainMenuClicked", "MainMenu")]
	[InlineData("LevelFailed", "replayClicked", "11")]
	[InlineData("LevelFailed", "moreAppsClicked", "LevelFailed")]
	public void ResultScreenButtonsClickThenFadeOutToTheirScene(string screen, string button, string scene)
	{
		// Half a second after the click the screen is still shown; by 1.1 seconds the one-second
		// fade-out has loaded the button's scene, which for more apps is the screen's own scene.
		Run(Finish(screen).Append(screen + " " + button).Append("wait 0.5").ToArray());
		Assert.Equal("click", Audio("SoundManager").clip.name);
		Assert.Equal(screen, Host.Scene);
		Run("wait 0.6");
		Assert.Equal(scene, Host.Scene);
	}

	[Fact]
	public void PlayRefusesALockedLevel()
	{
		Assert.Contains("level 2 is locked", Run("play 2"));
		Assert.Equal("Boot", Host.Scene);
	}
}
