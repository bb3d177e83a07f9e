// Stand-in for the ad service: it shows no ad, and only counts what was asked of it.
using UnityEngine;

public class Ads : MonoBehaviour
{
	public int interstitialRequests;

	public void ShowInterstitialAd()
	{
		interstitialRequests++;
	}
}
