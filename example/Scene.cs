/*
 * Builds the whole game scene in code, wires every public field, then drives play from standard
 * input: Main prints the screen once and passes each line to Command. Command turns a word into a
 * pointer-down on the tap area, a click on a reachable button, a flip of a reachable toggle, text
 * typed into an input field, an app pause, or a run of frames, and after an action it runs one
 * more frame and prints. Build must come first, since it empties PlayerLoop and the saved prefs
 * and ends with Load, which sends Awake and Start. Reachable stands in for touches being blocked
 * by hidden images and closed windows, and ToggleMessages links each toggle to the manager message
 * its flip sends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// The start: builds what the Unity scene would hold, wires every public field as the inspector
/// would, then runs frames and reads one command a line in place of touches.
/// </summary>
public class Scene
{
	/// <summary>
	/// Public so the tests can reach the built parts; Build fills each one, and Print reads them
	/// for the status line.
	/// </summary>
	public Manager ManagerScript;
	public LockDesign Design;
	public LevelSelect Levels;
	public FPS ScriptFPS;
	public GameObject Crown;
	/// <summary>
	/// Every UI_Window in the scene, in the order Build made them; Print lists the open ones in
	/// this order.
	/// </summary>
	public UI_Window[] Windows;
	/// <summary>
	/// One frame is a sixtieth of a second, so "wait 0.5" runs Math.Round(0.5 / FrameTime) = 30
	/// frames, and the FPS text reads 60.
	/// </summary>
	public const float FrameTime = 1f / 60;
	UI_MenuManager Menu;
	TapDetect TapArea;
	/// <summary>
	/// Maps a toggle's name to the message Command sends to the manager's object when that toggle
	/// flips; null means the flip sends nothing.
	/// </summary>
	Dictionary<string, string> ToggleMessages = new Dictionary<string, string> ();

	static void Main ()
	{
		Scene scene = Build ();
		scene.Print ();
		string line;
		// Reads until standard input ends, when ReadLine gives null.
		while ((line = Console.ReadLine ()) != null)
		{
			scene.Command (line);
		}
	}

	public static Scene Build ()
	{
		// Every new GameObject adds itself to PlayerLoop.Objects, so the list and the prefs are
		// emptied first; otherwise a second Build, as every test does, would keep the old objects,
		// and GameObject.Find would return the first, stale one.
		PlayerLoop.Clear ();
		Scene s = new Scene ();
		Manager m = s.ManagerScript = Add<Manager> ("Manager");
		// The clips carry names only because PlayOneShot logs "sound: " and the clip's name,
		// giving "sound: fail", "sound: hit" or "sound: unlock".
		m.gameObject.AddComponent<AudioSource> ();
		m.FailTapSound = new AudioClip { name = "fail" };
		m.SucessTapSound = new AudioClip { name = "hit" };
		m.UnlockSound = new AudioClip { name = "unlock" };
		s.Menu = Add<UI_MenuManager> ("Menu Manager");
		// Set before any Button call, since Button paints each new image DefaultWhite;
		// DefaultPressed is the colour the navigation test expects right after a click.
		s.Menu.DefaultWhite = new Color (1, 1, 1);
		s.Menu.DefaultBlack = new Color (0, 0, 0);
		s.Menu.DefaultPressed = new Color (0.8f, 0.8f, 0.8f);

		// The lock: the pointer and the dot sit 100 units out on holders that turn about the centre.
		m.All = Add<Animator> ("All").gameObject;
		m.Hanger = Add<SpriteRenderer> ("Hanger").gameObject;
		m.Pointer_Holder = new GameObject ("Pointer_Holder");
		// The pointer (radius 5) and the dot (radius 10) both start 100 units straight out, so
		// their centres meet. PlayerLoop counts a touch while the centres are less than 15 apart:
		// on holders at total angles a and b that is 200 * sin(|a - b| / 2) < 15, about 8.6
		// degrees of difference.
		CircleCollider2D pointer = Add<CircleCollider2D> ("Pointer", m.Pointer_Holder);
		pointer.radius = 5;
		pointer.transform.localPosition = new Vector3 (0, 100, 0);
		m.Dot_Holder_Holder = new GameObject ("Dot_Holder_Holder");
		m.Dot_Holder = Make ("Dot_Holder", m.Dot_Holder_Holder);
		GameObject dot = Make ("Dot", m.Dot_Holder);
		dot.transform.localPosition = new Vector3 (0, 100, 0);
		dot.AddComponent<CircleCollider2D> ().radius = 10;
		// DotTrigger sets the manager's InTrigger flag on enter and clears it on exit; "wait dot"
		// stops on that flag.
		dot.AddComponent<DotTrigger> ().ManagerScript = m;
		// The crown starts inactive; Print adds "with crown" only while it is active, and
		// RestartGame gets the same object.
		m.LockCrown = s.Crown = Make ("LockCrown", null);
		s.Crown.SetActive (false);
		m.NumbMesh = Add<TextMesh> ("Number");
		s.TapArea = Add<TapDetect> ("Tap");
		s.TapArea.ManagerScript = m;

		LockDesign d = s.Design = Add<LockDesign> ("Manager Design");
		d.IntroBack = Add<Image> ("IntroBack");
		d.Inside = Add<SpriteRenderer> ("Inside");
		d.Circle = Add<SpriteRenderer> ("Circle");
		// Design and Manager share the one Hanger renderer made above.
		d.Hanger = m.Hanger.GetComponent<SpriteRenderer> ();
		d.BackGroundCam = Add<Camera> ("Main Camera");
		d.Green = new Color (0.18f, 0.8f, 0.44f);
		d.Blue = new Color (0.2f, 0.6f, 0.86f);
		d.Violet = new Color (0.61f, 0.35f, 0.71f);
		d.Yellow = new Color (0.95f, 0.77f, 0.06f);
		d.Brown = new Color (0.6f, 0.4f, 0.2f);
		d.Orange = new Color (0.9f, 0.49f, 0.13f);
		d.GreenFresh = new Color (0.1f, 0.74f, 0.61f);
		d.Sahara = new Color (0.85f, 0.72f, 0.5f);
		d.Pink = new Color (0.96f, 0.5f, 0.72f);
		d.Red = new Color (0.91f, 0.3f, 0.24f);
		d.Shadow = new Color (0.2f, 0.2f, 0.2f);

		// The windows: Welcome and the main UI open, the others closed.
		m.UI_BasicScript = Window<UI_Basic> ("Basic", true);
		// Window closes each window passed false before Load, so only Basic and Welcome start
		// open.
		GameObject basic = m.UI_BasicScript.gameObject;
		GameObject settings = Window<UI_Settings> ("Settings", false).gameObject;
		m.LevelSelectMenuScript = Window<UI_LevelSelectMenu> ("LevelSelectMenu", false);
		GameObject levelMenu = m.LevelSelectMenuScript.gameObject;
		GameObject congratulations = Window<UI_Congratulations> ("Congratulations", false).gameObject;
		m.WelcomeScript = Window<UI_Welcome> ("Welcome", true);
		m.CHPOPScript = Window<UI_ChallangersPopUp> ("SomebadyChallengedYou", false);
		m.PauseScript = Window<UI_PausePopUp> ("PausePopUp", false);
		GameObject gameOver = Window<UI_GameOver> ("GameOver", false).gameObject;
		// Collected only after the last Window call: GetComponent<UI_Window> also matches the
		// subclasses, and a window made later would be missing from Print.
		s.Windows = PlayerLoop.Objects.Select (o => o.GetComponent<UI_Window> ()).Where (w => w != null).ToArray ();
		m.PauseText = Add<Text> ("PauseText", m.PauseScript.gameObject);
		m.WatchVid = Add<CanvasGroup> ("WatchVid", gameOver);
		m.WatchVidShop = Add<CanvasGroup> ("WatchVidShop");
		m.ShareButtonShop = Add<CanvasGroup> ("ShareButtonShop");
		m.InviteButtonShop = Add<CanvasGroup> ("InviteButtonShop");
		m.FBHolderScript = Add<FaceBookHolder> ("FaceBook");
		m.FBHolderScript.NumberOfChallaners = Add<Text> ("NumberOfChallaners");
		m.Ads_AdMobScript = Add<Ads_AdMob> ("Ads Manager");

		m.AttemptsText = Add<Text> ("Attempts", basic);
		m.TopLevelText = Add<Text> ("TopLevel", basic);
		m.KeyNumber = Add<Text> ("Keys", basic);
		// One LevelSelect is shared by Manager, Scene.Levels, the level buttons and RestartGame.
		LevelSelect levels = m.LevelSelectScript = s.Levels = Add<LevelSelect> ("LevelSelect", basic);
		levels.ManagerScript = m;
		levels.LevelSelectText = Add<Text> ("LevelSelectText", basic);
		// The arrows call LowerLevel and HigherLevel on the LevelSelect object. Their Images are
		// kept because Print and Reachable read Image.enabled, so a hidden arrow shows no "<" or
		// ">" and cannot be clicked.
		levels.Left = s.Button ("Left", basic, levels.gameObject, "LowerLevel").GetComponent<Image> ();
		levels.Right = s.Button ("Right", basic, levels.gameObject, "HigherLevel").GetComponent<Image> ();
		// A null target makes the button message its own object, where the Share component is
		// added just after to receive RunShare.
		s.Button ("Share", basic, null, "RunShare").gameObject.AddComponent<Share> ();
		// Navigation takes the button's parent, the window to open and the window to close: here
		// Settings opens and Basic closes.
		UI_Button toSettings = s.Navigation ("SettingsButton", basic, settings, basic);
		toSettings.CloseWelcome = toSettings.CloseGameOver = toSettings.CloseBannerAd = true;
		UI_Button toLevels = s.Navigation ("LevelsButton", basic, levelMenu, basic);
		toLevels.CloseWelcome = toLevels.CloseGameOver = toLevels.CloseBannerAd = true;
		UI_Button fromSettings = s.Navigation ("SettingsBack", settings, basic, settings);
		fromSettings.OpenBannerAd = fromSettings.MaybeOpenGameOver = true;
		s.Navigation ("CongratulationsBack", congratulations, basic, congratulations);
		// The sound and vibration buttons message the Settings object itself, whose UI_Settings
		// flips the stored value between 2 and 1.
		s.Button ("SoundButton", settings, settings, "SwitchSounds");
		s.Button ("VibrationButton", settings, settings, "SwitchVibrations");

		// The reset-progress panel in the settings.
		RestartGame restart = s.Button ("ResetButton", settings, null, "Reset").gameObject.AddComponent<RestartGame> ();
		// These toggles have a null message, so flipping them only changes isOn, which RestartGame
		// holds references to.
		restart.DeleteScore = s.Toggle ("DeleteScore", settings, null);
		restart.DeletePlayedGames = s.Toggle ("DeletePlayedGames", settings, null);
		restart.DeleteKeys = s.Toggle ("DeleteKeys", settings, null);
		restart.IAmSure = s.Toggle ("IAmSure", settings, null);
		restart.IAmSureAnimator = restart.IAmSure.gameObject.AddComponent<Animator> ();
		restart.ManagerScript = m;
		restart.LevelSelectScript = levels;
		restart.LevelSelectMenuScript = m.LevelSelectMenuScript;
		restart.LockCrown = s.Crown;

		// The level menu: a button for each level, labelled with its number, and the back button.
		NUI_ButtonBackFromLevelsNavigation back = s.Button ("LevelsBack", levelMenu, null, "PressedButton").gameObject.AddComponent<NUI_ButtonBackFromLevelsNavigation> ();
		back.MenuSettings = settings;
		back.MenuBasicUI = basic;
		back.MenuLevelSelect = levelMenu;
		back.AdmobScript = m.Ads_AdMobScript;
		// One button per level, named Level1 to Level100 so that "click Level7" finds it; the
		// number itself lives only in the child Label text.
		for (int i = 1; i <= 100; i++)
		{
			UI_LevelSelectButton b = s.Button ("Level" + i, levelMenu, null, "Run").gameObject.AddComponent<UI_LevelSelectButton> ();
			Add<Text> ("Label", b.gameObject).text = i.ToString ();
			b.LevelSelectScript = levels;
			b.ManagerScript = m;
			b.LevelSelectMenu = levelMenu;
			b.SettingsMenu = settings;
			b.MenuBasicUI = basic;
			b.FromSettingsScript = back;
		}

		// The cheat panel.
		GameObject cheats = Make ("Cheats", null);
		m.fieldcheat = Add<InputField> ("LevelField", cheats);
		m.fieldkeys = Add<InputField> ("KeysField", cheats);
		s.Button ("CheatButton", cheats, m.gameObject, "FieldCheatButton");
		// When Command flips these toggles, it sends ShowHideFPS, ShowHideAds and DealWithUpdate
		// to the manager's object.
		m.OnOffFPS = s.Toggle ("OnOffFPS", cheats, "ShowHideFPS");
		m.OnOffAds = s.Toggle ("OnOffAds", cheats, "ShowHideAds");
		m.UseUpdate = s.Toggle ("UseUpdate", cheats, "DealWithUpdate");
		m.ScriptFPS = s.ScriptFPS = Add<FPS> ("FPS", cheats);
		s.ScriptFPS.FPSText = s.ScriptFPS.gameObject.AddComponent<Text> ();
		// Disabled before Load, so PlayerLoop sends the FPS script no Awake, Start or Update, and
		// Print leaves out its text until it is enabled.
		s.ScriptFPS.enabled = false;

		// Load comes last, so Awake and Start run only once every field above is wired.
		PlayerLoop.Load ();
		return s;
	}

	/// <summary>
	/// A null parent leaves the object at the root.
	/// </summary>
	static GameObject Make (string name, GameObject parent)
	{
		GameObject o = new GameObject (name);
		if (parent != null) o.transform.parent = parent.transform;
		return o;
	}

	/// <summary>
	/// Each call makes a new GameObject with one component; further components go on through
	/// gameObject.AddComponent.
	/// </summary>
	static T Add<T> (string name, GameObject parent = null) where T : Component, new ()
	{
		return Make (name, parent).AddComponent<T> ();
	}

	/// <summary>
	/// The CanvasGroup is required because UI_Window reads and writes it. Closing sets alpha to 0
	/// and blocksRaycasts to false, and Reachable checks blocksRaycasts.
	/// </summary>
	static T Window<T> (string name, bool open) where T : UI_Window, new ()
	{
		T window = Add<T> (name);
		window.gameObject.AddComponent<CanvasGroup> ();
		if (!open) window.Close ();
		return window;
	}

	/// <summary>
	/// Every button is an Image plus a UI_Button that shares the scene's menu manager; a null
	/// target makes the button send its method to its own object.
	/// </summary>
	UI_Button Button (string name, GameObject parent, GameObject target, string method)
	{
		UI_Button b = Add<Image> (name, parent).gameObject.AddComponent<UI_Button> ();
		b.GetComponent<Image> ().color = Menu.DefaultWhite;
		b.ScriptToRun = target ?? b.gameObject;
		b.MethodToRun = method;
		b.MenuManager = Menu;
		return b;
	}

	/// <summary>
	/// Navigation buttons run PressedButton on their own object, where UI_Navigation holds the
	/// windows to open and close.
	/// </summary>
	UI_Button Navigation (string name, GameObject parent, GameObject open, GameObject close)
	{
		UI_Button b = Button (name, parent, null, "PressedButton");
		UI_Navigation n = b.gameObject.AddComponent<UI_Navigation> ();
		n.MenuToOpen = open;
		n.MenuToClose = close;
		return b;
	}

	/// <summary>
	/// The message is stored under the toggle's name, so two toggles with one name would share the
	/// later message.
	/// </summary>
	Toggle Toggle (string name, GameObject parent, string message)
	{
		ToggleMessages[name] = message;
		return Add<Image> (name, parent).gameObject.AddComponent<Toggle> ();
	}

	/// <summary>
	/// A touch reaches what is shown: not a hidden image, nor anything in a closed window.
	/// </summary>
	static bool Reachable (GameObject o)
	{
		// A missing Image gives null, not false, so objects without one pass this test. Then every
		// ancestor is checked, and a closed window's CanvasGroup blocks: LevelsBack is unreachable
		// until LevelSelectMenu opens.
		if (o == null || o.GetComponent<Image> ()?.enabled == false) return false;
		for (Transform t = o.transform; t != null; t = t.parent)
		{
			if (t.GetComponent<CanvasGroup> ()?.blocksRaycasts == false) return false;
		}
		return true;
	}

	public void Command (string line)
	{
		// The split keeps at most three parts, so in "type LevelField some text" the whole tail
		// "some text" stays one word.
		string[] words = line.Trim ().Split (' ', 3);
		// Find gives the first-made active object with that name, or null; a command without a
		// name leaves target null.
		GameObject target = words.Length > 1 ? GameObject.Find (words[1]) : null;
		switch (words[0])
		{
			case "tap":
				// A tap needs no name: it always goes to the tap area as a pointer-down.
				TapArea.OnPointerDown (new PointerEventData ());
				break;
			case "wait":
				bool untilDot = words[1] == "dot";
				// "wait dot" runs at most 600 frames, which is ten seconds; "wait 0.3" runs
				// Math.Round(0.3 * 60) = 18.
				int frames = untilDot ? 600 : (int)Math.Round (float.Parse (words[1]) / FrameTime);
				// The flag is tested before each frame, so no frame runs if the pointer is already
				// over the dot.
				for (int i = 0; i < frames && !(untilDot && ManagerScript.InTrigger); i++)
				{
					PlayerLoop.Frame (FrameTime);
				}
				// A wait prints and returns without the extra frame that the other commands run.
				Print ();
				return;
			// The guarded cases must come before the plain click, toggle and type labels below.
			// When a guard fails, as for a hidden arrow or a button in a closed window, control
			// reaches those labels and the error is printed.
			case "click" when Reachable (target) && target.GetComponent<UI_Button> () is UI_Button button:
				button.OnPointerClick (new PointerEventData ());
				break;
			case "toggle" when Reachable (target) && target.GetComponent<Toggle> () is Toggle toggle:
				toggle.isOn = !toggle.isOn;
				// The isOn flip comes first, so a receiver that reads the toggle sees the new
				// state. SendMessage throws if no component on the manager's object has the
				// method.
				if (ToggleMessages[words[1]] != null) ManagerScript.gameObject.SendMessage (ToggleMessages[words[1]]);
				break;
			// Typing checks no reachability: the field only needs to be found, and a third word
			// given.
			case "type" when target?.GetComponent<InputField> () is InputField field && words.Length == 3:
				field.text = words[2];
				break;
			case "pause":
				// Pause sends OnApplicationPause true and then false in one go.
				PlayerLoop.Pause ();
				break;
			case "click":
			case "toggle":
			case "type":
				// For example, "click Right" at the top level prints "there is no click on Right
				// here".
				Console.WriteLine ("there is no " + words[0] + " on " + (words.Length > 1 ? words[1] : "nothing") + " here");
				return;
			default:
				Console.WriteLine ("commands: tap, wait SECONDS, wait dot, click NAME, toggle NAME, type NAME TEXT, pause");
				return;
		}
		// The touch falls in a frame, whose end runs what waits for it.
		PlayerLoop.Frame (FrameTime);
		Print ();
	}

	/// <summary>
	/// What the screen shows.
	/// </summary>
	public void Print ()
	{
		// The first line joins the lock number, the crown, the three main texts, and the level
		// with its arrows. The background prints as hex, each channel times 255 and rounded: Green
		// (0.18, 0.8, 0.44) gives 46, 204 and 112, so #2ECC70.
		Manager m = ManagerScript;
		Color c = Design.BackGroundCam.backgroundColor;
		Console.WriteLine ("lock " + m.NumbMesh.text + (Crown.activeSelf ? " with crown" : "") + " | " + m.AttemptsText.text + " | " + m.TopLevelText.text + " | keys " + m.KeyNumber.text
			+ " | level " + (Levels.Left.enabled ? "< " : "") + Levels.LevelSelectText.text + (Levels.Right.enabled ? " >" : "")
			+ " | background #" + string.Concat (new[] { c.r, c.g, c.b }.Select (v => ((int)Math.Round (v * 255)).ToString ("X2")))
			+ (ScriptFPS.enabled ? " | " + ScriptFPS.FPSText.text : ""));
		// A window counts as open only while its CanvasGroup alpha is exactly 1.
		Console.WriteLine ("open: " + string.Join (", ", Windows.Where (w => w.IsOpen).Select (w => w.gameObject.name)));
		// The pause text prints only while the pause window is open; the pause test reads it from
		// this line.
		if (m.PauseScript.IsOpen) Console.WriteLine (m.PauseText.text);
	}
}
