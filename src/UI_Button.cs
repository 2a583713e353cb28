/*
 * Generic menu button: each click runs a named method on a target object, then applies any flagged
 * ad, pop-up and game-over actions, and tints the button for a moment.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UI_Button : MonoBehaviour, IPointerClickHandler  {
	
	public GameObject ScriptToRun; 
	public string MethodToRun = "PressedButton";
	
	private bool RunningCountDown = false;
	private Image EveryButtonImage;
	public Color EveryButtonColor;
	/// <summary>
	/// Starts at 0.1 but Update resets it to 0.2, so the first press flashes for 0.1 s and later
	/// presses for 0.2 s.
	/// </summary>
	float ButtonTime = 0.1f;
	
	public bool IsBlackButton;
	public UI_MenuManager MenuManager;
	
	public bool CloseWelcome;
	public GameObject Welcome;
	public GameObject ChallangersPopUp;

	public GameObject PausePopUp;

	public bool CloseGameOver;
	public GameObject GameOver;
	public bool MaybeOpenGameOver;

	public bool OpenBannerAd;
	public bool CloseBannerAd;
	public GameObject AdMobAdsGO;
	
	/// <summary>
	/// The lookups by object name replace any objects assigned in the Inspector, and a missing name
	/// leaves the field null.
	/// </summary>
	public void Awake(){
		PausePopUp = GameObject.Find("PausePopUp");
		ChallangersPopUp = GameObject.Find ("SomebadyChallengedYou");
		Welcome = GameObject.Find ("Welcome");
		GameOver = GameObject.Find ("GameOver");
		AdMobAdsGO = GameObject.Find ("Ads Manager");
		EveryButtonImage = GetComponent<Image>();
	}
	
	void Start(){
		// Stores the resting colour so that Update can restore it after the press tint.
		EveryButtonColor = GetComponent<Image>().color;
	}
	
	public void Update () {
		if(RunningCountDown){
			ButtonTime -= Time.deltaTime;
			if(ButtonTime < 0){
				RunningCountDown = false;
				ButtonTime = 0.2f;
				EveryButtonImage.color = EveryButtonColor;
			}
		}
	}
	
	public void OnPointerClick(PointerEventData eventData) {
		if (OpenBannerAd){
			AdMobAdsGO.GetComponent<Ads_AdMob>().ShowBannerAd();
		}
		if (CloseBannerAd){
			AdMobAdsGO.GetComponent<Ads_AdMob>().HideBannerAd();
		}
		// The target method runs before the close and open flags are checked, so it can change
		// game-over state first.
		ScriptToRun.SendMessage(MethodToRun);
		
		if (CloseWelcome) {
			Welcome.GetComponent<UI_Welcome>().Close ();
			ChallangersPopUp.GetComponent<UI_ChallangersPopUp>().Close ();
			PausePopUp.GetComponent<UI_PausePopUp>().Close();
		}
		
		if (CloseGameOver){
			GameOver.GetComponent<UI_GameOver>().Close();
		}
		
		if (MaybeOpenGameOver){
			if (GameOver.GetComponent<UI_GameOver>().GameOverStatus){
				GameOver.GetComponent<UI_GameOver>().Open();
			}
		}
		
		// The tint uses the shared pressed colour, and Update changes it back once ButtonTime
		// drops below zero.
		EveryButtonImage.color = MenuManager.DefaultPressed;
		RunningCountDown = true;
	}
}
