/*
 * Runs one gameplay level. At start it turns on the level picked by the saved "levelSelected"
 * preference, puts the robot on that level's SpawnPoint and shows the objective. Each frame it
 * refreshes the score and health bar, and starts the completion coroutine once dead enemies equal
 * the enemy count. Transform swaps between robot and car through two coroutines: each plays the
 * shutter animation, moves the other form onto the current one's pose, retargets the follow camera
 * and flips Switching, which Fire and Transform read to pick the active form.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Manger : MonoBehaviour
{

	public GameObject Robot, Car;
	
	public GameObject Shutter;

	/// <summary>
	/// True while the car is the active form and false for the robot. It flips only partway through
	/// each transform coroutine, so input during the shutter still sees the old form.
	/// </summary>
	public bool Switching;

	public GameObject[] CameraSetting;

	public GameObject CarCanvas;

	public GameObject[] RoboBtns;

	public Image FgHealthBar ;

	public bool isalive;

	public int NoOfEnemies , DeadEnemies	;

	public Text ScoreText;

	public GameObject[]Levels;

	public Sprite[]TransformImage;

	public Button TransformBtn;

	public GameObject Mapfollow;

	public GameObject PauseCont;

	public GameObject TutorialPanel;
	public GameObject tutorial1 , tutorial2 , tutorial3 , tutorial4 , tutorial5 ;

	public Text ObjectiveText;

	public GameObject ObjectivePopUp;

	/// <summary>
	/// A 0 to 1 fraction copied straight into the bar's fill amount each frame.
	/// </summary>
	public float playerHealth = 1f;




	void Start()
	{
		GameObject.Find("MusicManager").GetComponent<MusicManager>().pauseMusic();
		Shutter.SetActive(false);
		CarCanvas.SetActive(false);

		// levelSelected is 1-based, so level 1 opens child index 0. The Levels array is indexed
		// the same way, so it must list levels in the same order as the children of "Levels".
		GameObject.Find("Levels").transform.GetChild(PlayerPrefs.GetInt("levelSelected")-1).gameObject.SetActive(true);

		// If more than one child is named SpawnPoint, the last one found sets the robot's
		// position.
		foreach(Transform child in Levels[PlayerPrefs.GetInt("levelSelected")-1].transform)
		{
			if(child.name == "SpawnPoint")
			{
				Robot.transform.position = child.transform.position;
			}
		}

		isalive= true;
		if(PlayerPrefs.GetInt("levelSelected")==1)
		{
			tutorial();
		}

		// Objective runs once per child of the level, and every call writes the same text.
		foreach(Transform child in Levels[PlayerPrefs.GetInt("levelSelected")-1].transform)
		{
		Objective();
		}

		ObjectivePopUp.SetActive(true);


	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && PauseCont.activeInHierarchy==false)
		{
			Pause();
		}
		Score();
		FgHealthBar.fillAmount = playerHealth ;
		// Checked every frame; LevelCompleted waits three seconds and then loads scene 5.
		if (NoOfEnemies == DeadEnemies)
		{
			StartCoroutine(LevelCompleted());
		}
		HealthBarColour();
	}

	public void Transform()
	{
		//car
		if(Switching == true)
		{
			// The map marker moves onto the form being switched to, and its zeroed local pose
			// places it on that form's origin.
			Mapfollow.transform.parent = Robot.transform;
			Mapfollow.transform.localPosition = Vector3.zero;
			Mapfollow.transform.localEulerAngles = Vector3.zero;
			StartCoroutine(CarAnimPlayNDisappear());
			//switch to robot and play vfx and  set false of canvas 2 and true to canva 1
		}
		//robot
		else if(Switching == false && GameObject.Find("Robot").GetComponent<Player>().isAlive==true)
		{
			Mapfollow.transform.parent = Car.transform;
			Mapfollow.transform.localPosition = Vector3.zero;
			Mapfollow.transform.localEulerAngles = Vector3.zero;
			StartCoroutine(RoboAnimPlayNDisappear());
			//switch to car and play vfx and set flase for canvas 1 and true to canvas 2
		}
	}

	IEnumerator RoboAnimPlayNDisappear()
	{
		foreach(GameObject go in RoboBtns)
		{
			go.SetActive(false);
		}

		// The car takes the robot's pose while the robot is still visible, so it appears where the
		// robot stood.
		Car.transform.position = Robot.transform.position;

		Car.transform.rotation = Robot.transform.rotation;

		GameObject.Find("Robot").GetComponent<Player>().grounded = false;

		GameObject.Find("Robot").GetComponent<Animation>().Play("Transformation2");

		// Timing is 0.5 s of robot animation, then 1 s of shutter before the robot is hidden, then
		// 1 s more before the car appears: about 2.5 s in all.
		yield return new WaitForSeconds(0.5f);

		Shutter.SetActive(true);

		Shutter.GetComponent<Animation>().Play();

		GameObject.Find("SoundManager").GetComponent<SoundManager>().playTransformSound();

		yield return new WaitForSeconds(1);

		// CameraSetting[1] is the car's camera target and CameraSetting[0] the robot's.
		GameObject.Find("Camera").GetComponent<SmoothFollow>().target = CameraSetting[1].transform;

		Robot.SetActive(false);

		Switching = true;

		yield return new WaitForSeconds(1);

		Shutter.SetActive(false);

		Car.SetActive(true);

		CarCanvas.SetActive(true);

		foreach (GameObject go in RoboBtns)
		{
			go.SetActive(false);
		}

		// TransformImage[1] is shown in car mode and TransformImage[0] in robot mode.
		TransformBtn.image.overrideSprite = TransformImage[1];
	}

	IEnumerator CarAnimPlayNDisappear()
	{
		Shutter.SetActive(true);

		Shutter.GetComponent<Animation>().Play();

		GameObject.Find("SoundManager").GetComponent<SoundManager>().playTransformSound();

		CarCanvas.SetActive(false);

		yield return new WaitForSeconds(1);

		foreach(GameObject go in RoboBtns)
		{
			go.SetActive(true);
		}

		TransformBtn.image.overrideSprite = TransformImage[0];

		// The robot is placed on the car's pose half a second before it is reactivated.
		Robot.transform.position = Car.transform.position;

		Robot.transform.rotation = Car.transform.rotation;

		GameObject.Find("Camera").GetComponent<SmoothFollow>().target = CameraSetting[0].transform;

		//MAKE robo
		yield return new WaitForSeconds(0.5f);

		Robot.SetActive(true);

		Car.SetActive(false);

		Switching = false;

		GameObject.Find("Robot").GetComponent<Player>().grounded = true;
		

		yield return new WaitForSeconds(1);

		Shutter.SetActive(false);
	}


	public void Fire()
	{
		if(Switching == true)
		{
		Car.GetComponent<WeaponLauncher>().Shoot();
		}

		if(Switching == false && GameObject.Find("Robot").GetComponent<Player>().isAlive==true)
		{
		Robot.GetComponent<WeaponLauncher>().Shoot();
		Robot.GetComponent<Animation>().Play("shoot");
		}
	}

	IEnumerator LevelCompleted()
	{	
		yield return new WaitForSeconds(3);
		SceneManager.LoadScene(5);
	} 
	IEnumerator Failed()
	{	
		yield return new WaitForSeconds(3);
		SceneManager.LoadScene(6);


	}

	public void LevelFailed()
	{
		StartCoroutine(Failed());
	}

	public void Score()
	{
		ScoreText.text = " "+DeadEnemies.ToString()+"/ "+NoOfEnemies.ToString();
	}

	void HealthBarColour()
	{
		// Worked cases: 0.1 gives red (it fails the yellow range and the green check); 0.3 gives
		// yellow; 0.5 gives green.
		if(playerHealth < 0.2f)
		{
			FgHealthBar.color = Color.red;
		}
		if(playerHealth < 0.4f && playerHealth >= 0.2f)
		{
			FgHealthBar.color = Color.yellow;
		}
		else if(playerHealth >= 0.4f)
		{
			FgHealthBar.color = Color.green;
		}
	}

	public void Pause()
	{
		// Pause resumes the music and Resume pauses it, the same as Start, which pauses music when
		// the level begins.
		GameObject.Find("MusicManager").GetComponent<MusicManager>().resumeMusic();
        PauseCont.SetActive(true);
        // With timeScale at 0, WaitForSeconds coroutines stop advancing. Menu and Replay set it
        // back to 1 before loading a scene.
        Time.timeScale = 0f;
		GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().showInterstitialAd();
	}

	public void Resume()
	{
		GameObject.Find("MusicManager").GetComponent<MusicManager>().pauseMusic();
		PauseCont.SetActive(false);
       	Time.timeScale = 1f;
	}

	public void Menu()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		Time.timeScale = 1f;
        SceneManager.LoadScene(1);
		GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().showInterstitialAd();
	}

	public void Replay()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		Time.timeScale = 1f;
        SceneManager.LoadScene(4);
	}

	public void Objective()
	{
		ObjectiveText.text = " KILL  "+NoOfEnemies.ToString()+" ENEMIES ";
	}

	public void tutorial()
	{
		TutorialPanel.SetActive(true);
	}

	public void NextBtn()
	{
		// Advances from the first active page to the next one, and closes the panel from page
		// five; only one page should be active at a time.
		if(tutorial1.activeInHierarchy==true)
		{
			tutorial1.SetActive(false);
			tutorial2.SetActive(true);
		}
		else if (tutorial2.activeInHierarchy==true)
		{
			tutorial2.SetActive(false);
			tutorial3.SetActive(true);
		}
		else if (tutorial3.activeInHierarchy==true)
		{
			tutorial3.SetActive(false);
			tutorial4.SetActive(true);
		}
		else if(tutorial4 .activeInHierarchy==true)
		{
			tutorial4.SetActive(false);
			tutorial5.SetActive(true);
		}
		else if(tutorial5 .activeInHierarchy==true)
		{
			TutorialPanel.SetActive(false);
		}
	}

	public void OKBtn()
	{
		ObjectivePopUp.SetActive(false);
	}
}
