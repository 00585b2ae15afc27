// Stand-in for the ad service, which can't be had here: it shows no ad and only logs that one was
// asked for.
using UnityEngine;

public class AdsInappManager : MonoBehaviour
{
	public void showInterstitialAd()
	{
		Debug.Log("Interstitial ad asked for; no ad shown.");
	}
}
