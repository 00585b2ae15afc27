/*
 * Runs the level-failed screen: Start resumes music, fades in failCanvas, reads levelSelected and
 * shows interstitial ads, and each button plays a click sound before acting.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class LevelFailed : MonoBehaviour {

    int level;
    public GameObject failCanvas;
    // Use this for initialization
    void Start () {
        
        GameObject.Find ("MusicManager").GetComponent<MusicManager> ().resumeMusic ();
        GameObject.Find ("FadeManager").GetComponent<FadeManager> ().FadeTransition (failCanvas);
        level = PlayerPrefs.GetInt ("levelSelected");

        GameObject.Find ("CrossPromotion").GetComponent<CrossPromotion> ().showCPInterstatial ();
        GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager> ().showInterstitialAd ();
    }

    public void mainMenuClicked()
    {
        GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();

        // Uses the same fade codes as the completion screen: 1 for main menu and 4 for replay;
        // levelSelected is not modified here.
        GameObject.Find ("FadeManager").GetComponent<FadeManager> ().FadeTransition (GameObject.Find ("Canvas"), 1);
    }

    public void moreAppsClicked()
    {
        GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();

    }

    public void replayClicked()
    {
        GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
       

        GameObject.Find ("FadeManager").GetComponent<FadeManager> ().FadeTransition (GameObject.Find ("Canvas"), 4);
    }
}
