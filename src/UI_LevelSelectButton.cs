using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems; 
using SecPlayerPrefs;

public class UI_LevelSelectButton : MonoBehaviour {
	
	public LevelSelect LevelSelectScript;
	public Manager ManagerScript;
	public GameObject LevelSelectMenu;
	public GameObject SettingsMenu;
	public GameObject MenuBasicUI;
	
	public NUI_ButtonBackFromLevelsNavigation FromSettingsScript;
	
	/// <summary>
	/// Reached by message; starts the level whose number is this button's label text.
	/// </summary>
	void Run(){

		int level;
		// A label that fails to parse leaves level at 0, and that is stored.
		int.TryParse(GetComponentInChildren<Text>().text, out level);	
		SecurePlayerPrefs.SetInt("CurrentLevel", level);
		
		LevelSelectScript.InitStatusLVL();
		ManagerScript.ResetGame();
		
		
		if (FromSettingsScript.OpenedFromSettings){
			SettingsMenu.GetComponent<UI_Settings>().Open();
			gameObject.GetComponent<UI_Button>().MaybeOpenGameOver = false;
		} else {
			MenuBasicUI.SendMessage("Open");
			// The banner returns with the main UI; the flag is set on the sibling UI_Button, whose
			// click handler checks it after this runs, so game over may open.
			FromSettingsScript.AdmobScript.ShowBannerAd();
			gameObject.GetComponent<UI_Button>().MaybeOpenGameOver = true;
		}
		LevelSelectMenu.GetComponent<UI_LevelSelectMenu>().Close();
	}
}
