/*
 * Keeps one persistent object across scene loads and seeds first-run PlayerPrefs defaults. Awake
 * destroys any later copy, and the seeding runs only while the settingsDone125 key is absent.
 */
using UnityEngine;

public class GlobalGameObject : MonoBehaviour
{
	private static GlobalGameObject instance = null;
	
	private void Awake()
	{
		// A destroyed Unity object converts to false, so once the earlier instance is gone a new
		// copy can take its place.
		if (instance)
			DestroyImmediate(gameObject);
		else
		{
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
	}
	private void Start()
	{
		if(PlayerPrefs.HasKey("settingsDone125"))
		{
		}
		else
		{
			// Writing the marker key first means later launches skip this block; the stored value
			// is not read here.
			PlayerPrefs.SetInt("settingsDone125", 2000);
			float level1Time = 500;
			float level3Time = 500;
			float level4Time = 500;
			

            // Every level time defaults to 500, including level2Time and level5Time to
            // level10Time, which reuse the same variables.
            PlayerPrefs.SetFloat("level1Time", level1Time);
			PlayerPrefs.SetFloat("level2Time", level1Time);
			PlayerPrefs.SetFloat("level3Time", level3Time);
			PlayerPrefs.SetFloat("level4Time", level4Time);
			
			
			PlayerPrefs.SetFloat("level5Time", level1Time);
			PlayerPrefs.SetFloat("level6Time", level3Time);
			PlayerPrefs.SetFloat("level7Time", level1Time);
			PlayerPrefs.SetFloat("level8Time", level3Time);
			
			
			PlayerPrefs.SetFloat("level9Time", level3Time);
			PlayerPrefs.SetFloat("level10Time", level4Time);

			// Only Level1 starts unlocked (0), and levels 2 to 20 start locked (1); LevelCompleted
			// writes 0 for the following level to unlock it.
			PlayerPrefs.SetInt("Level1Locked", 0);
            PlayerPrefs.SetInt("Level2Locked", 1);
            PlayerPrefs.SetInt("Level3Locked", 1);
            PlayerPrefs.SetInt("Level4Locked", 1);
            PlayerPrefs.SetInt("Level5Locked", 1);
            PlayerPrefs.SetInt("Level6Locked", 1);
            PlayerPrefs.SetInt("Level7Locked", 1);
            PlayerPrefs.SetInt("Level8Locked", 1);
            PlayerPrefs.SetInt("Level9Locked", 1);
            PlayerPrefs.SetInt("Level10Locked", 1);
            PlayerPrefs.SetInt("Level11Locked", 1);
            PlayerPrefs.SetInt("Level12Locked", 1);
            PlayerPrefs.SetInt("Level13Locked", 1);
            PlayerPrefs.SetInt("Level14Locked", 1);
            PlayerPrefs.SetInt("Level15Locked", 1);
            PlayerPrefs.SetInt("Level16Locked", 1);
            PlayerPrefs.SetInt("Level17Locked", 1);
            PlayerPrefs.SetInt("Level18Locked", 1);
            PlayerPrefs.SetInt("Level19Locked", 1);
            PlayerPrefs.SetInt("Level20Locked", 1);
			PlayerPrefs.Save();
		}
		
		DontDestroyOnLoad(gameObject);
	}
	
	private void OnDestroy()
	{
		// A duplicate destroyed in Awake is never the registered instance, so its OnDestroy leaves
		// the live instance in place.
		if (instance == this)
			instance = null;
	}
	
}
