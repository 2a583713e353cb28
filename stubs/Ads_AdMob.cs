// Stand-in for the AdMob ad service: prints the ad it would show, and shows none while
// BoughtNoAds is 1.
using UnityEngine;
using SecPlayerPrefs;

public class Ads_AdMob : MonoBehaviour
{
	public void ShowBannerAd () { Print ("banner shown"); }
	public void HideBannerAd () { Print ("banner hidden"); }
	public void ShowInterAd () { Print ("interstitial shown"); }

	void Print (string ad)
	{
		if (SecurePlayerPrefs.GetInt ("BoughtNoAds") != 1)
		{
			Debug.Log ("ad: " + ad);
		}
	}
}
