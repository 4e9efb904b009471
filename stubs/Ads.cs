// Stand-in for the ad network: no ad is fetched or shown. A request loads an ad, a show uses up a
// loaded one, and each prints one line.
using UnityEngine;

public class Ads : MonoBehaviour
{
	bool interstitial, rewarded;

	public void RequestBanner()
	{
		Debug.Log("Ad: banner loaded and shown");
	}

	public void RequestInterstitial()
	{
		interstitial = true;
		Debug.Log("Ad: interstitial loaded");
	}

	public void ShowInterstitial()
	{
		Debug.Log(interstitial ? "Ad: interstitial shown" : "Ad: no interstitial loaded");
		interstitial = false;
	}

	public void RequestRewardBasedVideo()
	{
		rewarded = true;
		Debug.Log("Ad: rewarded video loaded");
	}

	public void ShowRewardBasedVideo()
	{
		Debug.Log(rewarded ? "Ad: rewarded video shown" : "Ad: no rewarded video loaded");
		rewarded = false;
	}
}
