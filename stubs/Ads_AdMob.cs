// Stand-in for the AdMob ad service: prints the ad it would show, and shows none while
// BoughtNoAds is 1.
using UnityEngine;
using SecPlayerPrefs;

public class Ads_AdMob : MonoBehaviour
{
	public void ShowBannerAd () { Show ("banner shown"); }
	public void HideBannerAd () { Show ("banner hidden"); }
	public void ShowInterAd () { Show ("interstitial shown"); }

	void Show (string ad)
	{
		if (SecurePlayerPrefs.GetInt ("BoughtNoAds") != 1)
		{
			Debug.Log ("ad: " + ad);
		}
	}
}
