// Stand-in for the cross-promotion ad service, which can't be had here: it shows no ad and only logs
// that one was asked for.
using UnityEngine;

public class CrossPromotion : MonoBehaviour
{
	public void showCPInterstatial()
	{
		Debug.Log("Cross-promotion interstitial asked for; no ad shown.");
	}
}
