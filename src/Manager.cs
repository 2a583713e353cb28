/*
 * Runs one timing round in which a pointer turns around the lock and each tap must land while
 * InTrigger is set. A good tap reverses the turn, counts TapCounter down from the level number and
 * places the next dot ahead. Reaching zero calls LevelUp, and a miss calls GameOver. Inputer
 * routes every press by the StartGameButton, TapButton and NextLevelButton flags, which StartGame,
 * GameOver, LevelUp and ResetGame switch in turn. ResetGame rebuilds the round from
 * SecurePlayerPrefs on Awake and when other scripts call it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using SecPlayerPrefs;

public class Manager : MonoBehaviour 
{
	#region All bools
	public bool StartGameButton, TapButton, NextLevelButton;
	#endregion
	#region All GameObjects/links
	public GameObject All, Hanger, Pointer_Holder, Dot_Holder, Dot_Holder_Holder;
	private GameObject Dot, ManagerDesign, Congratulations;
	public GameObject LockCrown;
	public FaceBookHolder FBHolderScript;
	private GameObject GOWindow;
	public Animator Lock_Animator;
	public CanvasGroup WatchVid, WatchVidShop, ShareButtonShop, InviteButtonShop;
	#endregion
	#region Sounds and Vibration things
	public AudioClip FailTapSound, SucessTapSound, UnlockSound;
	#endregion
	#region Cheat Panel
	public Toggle OnOffAds, UseUpdate, OnOffFPS;
	public FPS ScriptFPS;
	public InputField fieldcheat, fieldkeys; 
	#endregion
	private float Randomizer, MinimalDistance = 45f, MaximalDistance = 110f;
	/// <summary>
	/// Open gates the pointer's turning; IsRightDirection tells which side of the pointer the next
	/// dot goes.
	/// </summary>
	public static bool Open, IsRightDirection;
	public bool InTrigger;
	private float Speed;
	public int TapCounter;
	private int Level;
	public TextMesh NumbMesh;
	public Text AttemptsText, TopLevelText, PauseText;
	private AudioSource source;
	public float Vol = 5f;
	public bool paused, IsRunningGame;
	public LevelSelect LevelSelectScript;
	public UI_LevelSelectMenu LevelSelectMenuScript;
	public UI_Basic UI_BasicScript;
	public Ads_AdMob Ads_AdMobScript;
	public Text KeyNumber;
	public UI_PausePopUp PauseScript;
	public UI_Welcome WelcomeScript;
	public UI_ChallangersPopUp CHPOPScript;

	public void OnApplicationPause (bool pauseStatus) 
	{
		if (pauseStatus && IsRunningGame)
		{
			// Setting NextLife before ResetGame keeps TapCounter and Level, so the text below
			// reports the taps still needed and a resumed round keeps its remaining count.
			GOWindow.GetComponent<UI_GameOver>().NextLife = true;
			ResetGame();
			PauseScript.Open ();
			PauseText.text = "Welcome back in level " + SecurePlayerPrefs.GetInt ("CurrentLevel").ToString() + "," + System.Environment.NewLine + "you need " + TapCounter.ToString() + " more clicks to successful end !";
		} 
	}

	//Cheats

	public void FieldCheatButton()
	{ 
		int level, keys;
		// Nothing is written unless the level field parses, and the keys field is applied only
		// when it also parses; both level keys get the same value.
		if (int.TryParse (fieldcheat.text, out level))
		{
			if (int.TryParse (fieldkeys.text, out keys))
			{
				SecurePlayerPrefs.SetInt ("Keys", keys); 
			}
			SecurePlayerPrefs.SetInt ("TopLevel", level);
			SecurePlayerPrefs.SetInt ("CurrentLevel", level);
			ResetGame ();
		}
	}

	public void ShowHideFPS()
	{
		if (OnOffFPS.isOn == true) 
		{
			ScriptFPS.enabled = true;
		}
		else
		{
			ScriptFPS.enabled = false;
		}
	}

	public void ShowHideAds()
	{
		// Flips the stored flag between 0 and 1, setting the toggle on when the flag becomes 1;
		// any other stored value is left as is.
		if (SecurePlayerPrefs.GetInt("BoughtNoAds") == 0)
		{
			OnOffAds.isOn = true;
			SecurePlayerPrefs.SetInt ("BoughtNoAds", 1);
		} 
		else if (SecurePlayerPrefs.GetInt("BoughtNoAds") == 1)
		{
			OnOffAds.isOn = false;
			SecurePlayerPrefs.SetInt ("BoughtNoAds", 0);
		}
		ResetGame();
	}
	//Cheats

	public void Inputer ()
	{ 
		// The checks run in order, so each press closes one open popup before a later press can
		// start the round. Closing the welcome popup opens the challengers popup when its count
		// text is non-empty.
		if (StartGameButton && WelcomeScript.IsOpen)
		{
			WelcomeScript.Close ();
			if (FBHolderScript.NumberOfChallaners.text != string.Empty) 
			{
				CHPOPScript.Open ();
			}
		} 
		else if (StartGameButton && CHPOPScript.IsOpen)
		{
			CHPOPScript.Close();
		} 
		else if (StartGameButton && PauseScript.IsOpen)
		{
			PauseScript.Close ();
		} 
		else if(StartGameButton && !CHPOPScript.IsOpen && !WelcomeScript.IsOpen && !PauseScript.IsOpen) 
		{
			StartGame();
			IsRunningGame = true;
		} 
		else if(TapButton)
		{
			Tap();
		} 
		else if(NextLevelButton)
		{
			GOWindow.GetComponent<UI_GameOver>().Close ();
			ResetGame();
			Ads_AdMobScript.ShowInterAd();
		} 
	}

	void Awake () 
	{
		source = this.gameObject.GetComponent <AudioSource> ();
		Lock_Animator = All.GetComponent<Animator> ();
		Dot = GameObject.Find ("Dot");
		GOWindow = GameObject.Find ("GameOver");
		ManagerDesign = GameObject.Find ("Manager Design");
		Congratulations = GameObject.Find ("Congratulations");
		ResetGame ();
	}
	
	void Start () 
	{

	}

	void FixedUpdate ()
	{
		// Exactly one of FixedUpdate and Update turns the pointer, chosen by the UseUpdate toggle;
		// Time.deltaTime keeps the turn in degrees per second in both.
		if (Open && UseUpdate.isOn == false)
		{
			RunGame();
		}
	}

	void Update () 
	{
		if (Open && UseUpdate.isOn == true)
		{
			RunGame();
		}
	}

	private float GetNewDotPos()//calculate new dot position
	{
		// The dot's parent copies the pointer's angle and the dot is offset 45–110 degrees from
		// it. The offset is negative while Speed is negative and positive after the turn reverses,
		// so the dot lies ahead of the pointer.
		if (IsRightDirection == true)
		{
			Dot_Holder_Holder.transform.localEulerAngles = Pointer_Holder.transform.localEulerAngles;
			Randomizer = Random.Range (-MinimalDistance, -MaximalDistance);
		}

		if (IsRightDirection == false)
		{
			Dot_Holder_Holder.transform.localEulerAngles = Pointer_Holder.transform.localEulerAngles;
			Randomizer = Random.Range (MinimalDistance, MaximalDistance);
		}
		return Randomizer;
	}

	public void ResetGame ()//Set initial stats for game
	{
		Hanger.transform.position = new Vector2 (0, 230);
		Lock_Animator.SetBool ("FailMove", false);
		Lock_Animator.SetBool ("SucessMove", false);
		GOWindow.GetComponent<UI_GameOver>().GameOverStatus = false;

		if (SecurePlayerPrefs.GetInt("TopLevel") >= 100)
		{
			LockCrown.SetActive(true);
		}

		Dot.SetActive (true);//make sure dot is active on reset of game

		// Runs before the level-0 check below, so a stored level of 0 restarts the fade without
		// picking a new colour.
		ManagerDesign.GetComponent<LockDesign> ().Colors ();//Swich color to next one

		// A stored level of 0 resets both levels to 1 and clears BoughtNoAds.
		if (SecurePlayerPrefs.GetInt ("CurrentLevel") == 0) //that's secure, not allowed to pass level 0
		{
			PlayerPrefs.SetString ("Message_for_Cheaters", "Nothing to do here, game is secured - GTFO!!!");
			SecurePlayerPrefs.SetInt ("CurrentLevel", 1);
			SecurePlayerPrefs.SetInt ("TopLevel", 1);
			SecurePlayerPrefs.SetInt ("BoughtNoAds", 0);
		}

		// When NextLife is set, the counter, the level number and the offer buttons are left as
		// they were. The flag is cleared right after, so only one reset is spared.
		if (GOWindow.GetComponent<UI_GameOver>().NextLife == false) 
		{
			TapCounter = SecurePlayerPrefs.GetInt ("CurrentLevel");
			Level = SecurePlayerPrefs.GetInt ("CurrentLevel");
			NumbMesh.text = Level.ToString ();

			WatchVid.alpha = 1; WatchVid.interactable = true; WatchVid.blocksRaycasts = true;
			WatchVidShop.alpha = 1; WatchVidShop.interactable = true; WatchVidShop.blocksRaycasts = true;
			ShareButtonShop.alpha = 1; ShareButtonShop.interactable = true; ShareButtonShop.blocksRaycasts = true;
			InviteButtonShop.alpha = 1; InviteButtonShop.interactable = true; InviteButtonShop.blocksRaycasts = true;
		}
		GOWindow.GetComponent<UI_GameOver>().NextLife = false;

		StartGameButton = true;
		TapButton = false;
		NextLevelButton = false;
		// Direction and Speed are set together so the first dot is placed ahead of a pointer
		// turning at -130.
		IsRightDirection = true;
		Pointer_Holder.transform.localEulerAngles = new Vector3 (0, 0, 0);
		Dot_Holder_Holder.transform.localEulerAngles = new Vector3 (0, 0, 0);
		Dot_Holder.transform.localEulerAngles = new Vector3 (0, 0, GetNewDotPos());
		Speed = -130f;
		Open = false;
		InTrigger = false;
		AttemptsText.text = "Attempts: " + SecurePlayerPrefs.GetInt ("Attempts").ToString();
		TopLevelText.text = "Top Level: " + SecurePlayerPrefs.GetInt ("TopLevel").ToString();
		KeyNumber.text = SecurePlayerPrefs.GetInt ("Keys").ToString ();
	}

	public void StartGame ()//Start game in pointer rotation
	{
		SecurePlayerPrefs.SetInt ("Attempts", SecurePlayerPrefs.GetInt ("Attempts") + 1);
		AttemptsText.text = "Attempts: " + SecurePlayerPrefs.GetInt ("Attempts").ToString();
		Open = true;
		StartGameButton = false;
		TapButton = true;
	}

	private void RunGame ()//Run pointer rotation
	{
		Pointer_Holder.transform.Rotate (0, 0, Time.deltaTime * Speed);
	}

	public void Tap () //Functionality of Tap
	{
		if (InTrigger)
		{
			if (SecurePlayerPrefs.GetInt ("SoundsSet") == 2) 
			{
				source.PlayOneShot (SucessTapSound, Vol);
			}
			// A hit reverses the turn and flips IsRightDirection to match, so the next dot lands
			// on the new side. Level 3 takes three hits, counting 3, 2, 1, and then 0 calls
			// LevelUp.
			Speed = Speed *-1;
			InTrigger = false;
			TapCounter--;
			NumbMesh.text = TapCounter.ToString ();
			if (IsRightDirection)
			{
				IsRightDirection = false;
			}
			else if (IsRightDirection == false) 
			{
				IsRightDirection = true;
			}
			if (TapCounter != 0)
			{
				Dot_Holder.transform.localEulerAngles = new Vector3 (0, 0, GetNewDotPos());
			}
			else if (TapCounter == 0) 
			{
				LevelUp ();
			}
		}
		else if (InTrigger == false)
		{
			GameOver ();
		}
	}

	public void GameOver()//Finish the game with condition of loss
	{
		if (SecurePlayerPrefs.GetInt ("SoundsSet") == 2) 
		{
			source.PlayOneShot (FailTapSound, Vol);
		}

		if (SecurePlayerPrefs.GetInt ("VibrationsSet") == 2) 
		{
			Vibration.Vibrate ();
		}

		IsRunningGame = false;
		Lock_Animator.SetBool ("FailMove", true);
		GOWindow.GetComponent<UI_GameOver>().Open();
		GOWindow.GetComponent<UI_GameOver>().GameOverStatus = true;
		Open = false;
		InTrigger = false;
		TapButton = false;
		StartCoroutine (GameOverBlock ());
	}

	private IEnumerator GameOverBlock()//Added in case to prevent miss-clicking by player and then GameOver will not appear at all
	{
		yield return new WaitForSeconds (0.5f);
		NextLevelButton = true;
	}

	public void LevelUp()//Finish the game with condition of win
	{
		if (SecurePlayerPrefs.GetInt ("SoundsSet") == 2) 
		{
			source.PlayOneShot (UnlockSound, Vol);

		}

		if (SecurePlayerPrefs.GetInt ("VibrationsSet") == 2) 
		{
			long[] pattern = {0,100,10,100}; //delay, play, delay, play,
			Vibration.Vibrate (pattern, -1);
		}

		IsRunningGame = false;
		Lock_Animator.SetBool ("SucessMove", true);
		StartCoroutine (GameOverBlock ());
		// The next level comes from Level, cached at reset, not from TapCounter, which is 0 here.
		SecurePlayerPrefs.SetInt ("CurrentLevel", Level +1);

		if (SecurePlayerPrefs.GetInt ("CurrentLevel") > SecurePlayerPrefs.GetInt ("TopLevel")) 
		{
			SecurePlayerPrefs.SetInt ("TopLevel", SecurePlayerPrefs.GetInt ("CurrentLevel"));
			// Checked only when the top level rises, so it fires once on reaching 100, as on
			// clearing level 99. After that, ResetGame shows the crown for any top level of 100 or
			// more.
			if (SecurePlayerPrefs.GetInt ("TopLevel") == 100)
			{
				Congratulations.GetComponent<UI_Congratulations>().Open();
				UI_BasicScript.Close ();
				LockCrown.SetActive (true);
			}
		}

		if (Facebook.Unity.FB.IsLoggedIn && FaceBookHolder.IsInternetConnection()) 
		{
			FaceBookHolder.SetScore();
		}

		Open = false;
		TapButton = false;
		TopLevelText.text = "Top Level: " + SecurePlayerPrefs.GetInt ("TopLevel").ToString();
	}

	public void DealWithUpdate()
	{
		ResetGame ();
	}
}
