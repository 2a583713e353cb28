/*
 * Returns from the level-select menu to settings or to the basic UI, chosen by OpenedFromSettings,
 * and closes the level menu. Only the return to the basic UI shows the banner ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class NUI_ButtonBackFromLevelsNavigation : MonoBehaviour 
{
	public GameObject MenuSettings, MenuBasicUI, MenuLevelSelect;
	public bool OpenedFromSettings;
	public Ads_AdMob AdmobScript;

	public void PressedButton()
	{
		if (OpenedFromSettings) 
		{
			MenuSettings.SendMessage ("Open");
			this.gameObject.GetComponent<UI_Button> ().MaybeOpenGameOver = false;
		} 
		else if (OpenedFromSettings == false)
		{
			MenuBasicUI.SendMessage ("Open");
			AdmobScript.ShowBannerAd ();
			this.gameObject.GetComponent<UI_Button> ().MaybeOpenGameOver = true;
		}
		MenuLevelSelect.SendMessage ("Close");
	}
}
