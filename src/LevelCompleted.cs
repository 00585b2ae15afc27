/*
 * Runs the level-complete screen: Start resumes music, fades in the completion canvas, unlocks the
 * level after levelSelected and shows interstitial ads. Each button handler plays a click sound,
 * then fades out or loads the next mission.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelCompleted : MonoBehaviour {

    int levelCleared;
    public GameObject CompCanvas;

    // Use this for initialization
    void Start () {
        
        GameObject.Find ("MusicManager").GetComponent<MusicManager> ().resumeMusic ();
        GameObject.Find ("FadeManager").GetComponent<FadeManager> ().FadeTransition (CompCanvas);
        
        levelCleared = PlayerPrefs.GetInt ("levelSelected");
        Debug.Log(levelCleared);
        // With levelSelected 3, levelCleared becomes 4 and Level4Locked is set to 0; with 20 it
        // writes Level21Locked.
        levelCleared = levelCleared + 1;
        Debug.Log(levelCleared);

        PlayerPrefs.SetInt("Level" + levelCleared + "Locked", 0);

        Debug.Log(levelCleared);
        PlayerPrefs.Save();
        Debug.Log(PlayerPrefs.GetInt("Level" + levelCleared + "Locked"));

        GameObject.Find ("CrossPromotion").GetComponent<CrossPromotion> ().showCPInterstatial ();
        GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager> ().showInterstitialAd ();
    }

    public void mainMenuClicked() {
        GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();

        // The main menu button passes 1 to FadeTransition and the replay button passes 4.
        GameObject.Find ("FadeManager").GetComponent<FadeManager> ().FadeTransition (GameObject.Find ("Canvas"),1);
    }

    public void replayClicked() {
        GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
        GameObject.Find ("FadeManager").GetComponent<FadeManager> ().FadeTransition (GameObject.Find ("Canvas"), 4);
    }

    public void moreAppsClicked() {
        GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();

    }

    public void nextMissionClicked() {
        // Uses the value computed in Start, so after level 20 it is 21 and is clamped back to 20.
        if (levelCleared > 20)
        {
            levelCleared = 20;
            
        }

        GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();


        PlayerPrefs.SetInt ("levelSelected", levelCleared);
        PlayerPrefs.Save ();
        // levelSelected is saved first so that the scene at build index 3 can read it; this button
        // skips the fade that the others use.
        SceneManager.LoadScene (3);
    }


}
