using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().showInterstitialAd();
    }
	
	// Update is called once per frame
	void Update () {
        // Scene "11" loads only once scene 3 is fully streamed, and time scale is set back to 1
        // first.
        if (Application.GetStreamProgressForLevel(3) == 1)
        {
            Time.timeScale = 1;
            SceneManager.LoadScene("11");
        }
	}
}
