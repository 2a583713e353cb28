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

		int i;
		// A label that fails to parse leaves i at 0, which is stored as the level.
		int.TryParse(GetComponentInChildren<Text>().text, out i);	
		SecurePlayerPrefs.SetInt("CurrentLevel", i);
		
		LevelSelectScript.InitStatusLVL();
		ManagerScript.ResetGame();
		
		
		if (FromSettingsScript.OpenedFromSettings){
			SettingsMenu.GetComponent<UI_Settings>().Open();
		} else {
			MenuBasicUI.SendMessage("Open");
			// Set on the sibling UI_Button so its click handler shows the banner and may open game
			// over.
			gameObject.GetComponent<UI_Button>().OpenBannerAd = true;
			gameObject.GetComponent<UI_Button>().MaybeOpenGameOver = true;
		}
		LevelSelectMenu.GetComponent<UI_LevelSelectMenu>().Close();
	}
}
