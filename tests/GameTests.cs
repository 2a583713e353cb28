/*
 * Plays the game through Scene.Command as Main would, then checks the prefs, the open windows, the
 * lock text and the printed log. Each test object builds a fresh scene, and Build clears
 * PlayerLoop's objects and PlayerPrefs, so objects and prefs do not carry over between tests. Play
 * captures the console output of its commands, so ad, sound, vibration, Facebook and Android lines
 * can be searched. Parallel runs are off because PlayerLoop, PlayerPrefs, the console writer and
 * FB.IsLoggedIn are all static.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts the scene anew, as the start does, and plays it with the start's commands.
/// </summary>
public class GameTests
{
	/// <summary>
	/// A field initializer, so every test instance builds its own scene before the test runs.
	/// </summary>
	Scene Game = Scene.Build ();

	string Play (params string[] commands)
	{
		StringWriter output = new StringWriter ();
		// Each call points Console at a new writer, so the string holds only what these commands
		// printed, including the Debug.Log lines for ads, sounds and Facebook.
		Console.SetOut (output);
		foreach (string command in commands) Game.Command (command);
		return output.ToString ();
	}

	/// <summary>
	/// Appends count pairs of "wait dot" and "tap" to the given commands: Hits(2, "tap") gives tap,
	/// wait dot, tap, wait dot, tap.
	/// </summary>
	static string[] Hits (int count, params string[] before)
	{
		return before.Concat (Enumerable.Repeat (new[] { "wait dot", "tap" }, count).SelectMany (c => c)).ToArray ();
	}

	/// <summary>
	/// SecurePlayerPrefs passes ints straight through, so a plain PlayerPrefs read sees what the
	/// game stored; a missing key reads 0.
	/// </summary>
	static int Pref (string key) { return PlayerPrefs.GetInt (key); }

	/// <summary>
	/// Find also works on closed windows, since closing changes only the CanvasGroup and the object
	/// stays active.
	/// </summary>
	static bool IsOpen (string window) { return GameObject.Find (window).GetComponent<UI_Window> ().IsOpen; }

	string Lock { get { return Game.ManagerScript.NumbMesh.text; } }

	[Fact]
	public void WinningALevelCountsTheAttemptAndLevelsUp ()
	{
		// The first tap closes Welcome; the second starts a round and counts an attempt.
		Play ("tap");
		Assert.False (IsOpen ("Welcome"));
		Play ("tap");
		Assert.Equal (1, Pref ("Attempts"));
		Play (Hits (1));
		Assert.Equal ((2, 2, "0"), (Pref ("CurrentLevel"), Pref ("TopLevel"), Lock));
		Assert.Contains ("ad: interstitial shown", Play ("wait 0.5", "tap"));
		Assert.Equal ("2", Lock);
		Play (Hits (2, "tap"));
		Assert.Equal (3, Pref ("TopLevel"));
	}

	[Fact]
	public void MissingOpensGameOverAndContinuesOnlyAfterHalfASecond ()
	{
		Play ("tap", "tap", "tap");
		Assert.True (IsOpen ("GameOver"));
		// A wait of 0.3 s is 18 frames. The first wait is short of half a second, and the second
		// brings the total to 36 frames, or 0.6 s.
		Play ("wait 0.3", "tap");
		Assert.True (IsOpen ("GameOver"));
		Play ("wait 0.3", "tap");
		Assert.False (IsOpen ("GameOver"));
		Assert.Equal ((1, "1"), (Pref ("CurrentLevel"), Lock));
	}

	[Fact]
	public void PausingMidRoundKeepsTheTapsLeftOnce ()
	{
		// The cheat sets level 3; one hit after the wait leaves two taps, which the pause text
		// reports.
		Play ("type LevelField 3", "click CheatButton", "tap", "tap", "wait dot", "tap");
		Assert.Contains ("you need 2 more clicks", Play ("pause"));
		Assert.True (IsOpen ("PausePopUp"));
		Play ("tap");
		Assert.Equal ((false, "2"), (IsOpen ("PausePopUp"), Lock));
		Play ("tap", "tap", "wait 0.6", "tap");
		Assert.Equal ("3", Lock);
	}

	[Fact]
	public void ReachingLevelHundredShowsCongratulationsAndTheCrown ()
	{
		// The cheat starts play at level 99, so the 99 hits that follow the two opening taps end
		// on level 100.
		Play (Hits (99, "type LevelField 99", "click CheatButton", "tap", "tap"));
		Assert.Equal (100, Pref ("TopLevel"));
		Assert.True (IsOpen ("Congratulations"));
		Assert.False (IsOpen ("Basic"));
		Assert.True (Game.Crown.activeSelf);
		Play ("click CongratulationsBack");
		Assert.True (IsOpen ("Basic"));
	}

	[Fact]
	public void ColoursFadeToTheLevelsColourAndFromHundredToOneOfTheTen ()
	{
		LockDesign d = Game.Design;
		// A wait of 1.1 s is 66 frames, long enough for the fade to finish; 0.5 s is not.
		Play ("wait 1.1");
		Assert.Equal (d.Green, d.BackGroundCam.backgroundColor);
		Play ("type LevelField 10", "click CheatButton", "wait 0.5");
		Assert.NotEqual (d.Blue, d.BackGroundCam.backgroundColor);
		Play ("wait 0.6");
		Assert.Equal ((d.Blue, d.Blue), (d.BackGroundCam.backgroundColor, d.Inside.color));
		// 150 is past the hundred levels, so the colour may be any of the ten.
		Play ("type LevelField 150", "click CheatButton", "wait 1.1");
		Assert.Contains (d.BackGroundCam.backgroundColor, new[] { d.Green, d.Blue, d.Violet, d.Yellow, d.Brown, d.Orange, d.GreenFresh, d.Sahara, d.Pink, d.Red });
	}

	[Fact]
	public void ArrowsStepBetweenOneAndTopLevelAndHideAtTheEnds ()
	{
		LevelSelect levels = Game.Levels;
		Play ("type LevelField 3", "click CheatButton", "click LevelsButton", "click Level1");
		Assert.Equal ((false, true), (levels.Left.enabled, levels.Right.enabled));
		Play ("click Right", "click Right");
		Assert.Equal ((3, "3", true, false), (Pref ("CurrentLevel"), Lock, levels.Left.enabled, levels.Right.enabled));
		// At the top level the Right image is disabled, so Reachable fails and Command prints its
		// error.
		Assert.Contains ("there is no click on Right", Play ("click Right"));
		Play ("click Left", "click Left");
		Assert.Equal ((1, "1", false), (Pref ("CurrentLevel"), levels.LevelSelectText.text, levels.Left.enabled));
	}

	[Fact]
	public void LevelMenuStartsTheLevelAndBackReturnsToTheMainUI ()
	{
		Assert.Contains ("ad: banner hidden", Play ("click LevelsButton"));
		Assert.Equal ((true, false), (IsOpen ("LevelSelectMenu"), IsOpen ("Basic")));
		Assert.Contains ("ad: banner shown", Play ("click Level7"));
		Assert.Equal ((7, "7", "7"), (Pref ("CurrentLevel"), Lock, Game.Levels.LevelSelectText.text));
		Assert.Equal ((false, true), (IsOpen ("LevelSelectMenu"), IsOpen ("Basic")));
		Assert.Contains ("ad: banner shown", Play ("click LevelsButton", "click LevelsBack"));
		Assert.True (IsOpen ("Basic"));
	}

	[Fact]
	public void LevelLabelThatIsNoNumberFallsToTheLevelZeroReset ()
	{
		Play ("type LevelField 5", "click CheatButton", "toggle OnOffAds", "click LevelsButton");
		// The label is edited directly once the menu is open, before the click that reads it.
		GameObject.Find ("Level3").GetComponentInChildren<Text> ().text = "three";
		Play ("click Level3");
		Assert.Equal ((1, 1, 0), (Pref ("CurrentLevel"), Pref ("TopLevel"), Pref ("BoughtNoAds")));
	}

	[Fact]
	public void NavigationSwapsWindowsFlashesAndBringsGameOverBack ()
	{
		UI_Button button = GameObject.Find ("SettingsButton").GetComponent<UI_Button> ();
		Image image = button.GetComponent<Image> ();
		Play ("tap", "tap", "tap");
		Assert.Contains ("ad: banner hidden", Play ("click SettingsButton"));
		Assert.Equal ((true, false, false), (IsOpen ("Settings"), IsOpen ("Basic"), IsOpen ("GameOver")));
		Assert.Equal (button.MenuManager.DefaultPressed, image.color);
		Play ("wait 0.1");
		Assert.Equal (button.MenuManager.DefaultWhite, image.color);
		Assert.Contains ("ad: banner shown", Play ("click SettingsBack"));
		Assert.Equal ((false, true, true), (IsOpen ("Settings"), IsOpen ("Basic"), IsOpen ("GameOver")));
	}

	[Fact]
	public void ResetNeedsIAmSureThenClearsTheChosenData ()
	{
		Play ("type LevelField 4", "type KeysField 9", "click CheatButton", "tap", "tap");
		Play ("click SettingsButton", "toggle DeleteScore", "toggle DeletePlayedGames", "click ResetButton");
		Assert.Equal ((4, 1, 9), (Pref ("TopLevel"), Pref ("Attempts"), Pref ("Keys")));
		Assert.True (GameObject.Find ("IAmSure").GetComponent<Animator> ().Bools["Running"]);
		Play ("toggle IAmSure", "click ResetButton");
		Assert.Equal ((1, 1, 0, 9, "1"), (Pref ("TopLevel"), Pref ("CurrentLevel"), Pref ("Attempts"), Pref ("Keys"), Lock));
		Assert.False (GameObject.Find ("IAmSure").GetComponent<Toggle> ().isOn);
	}

	[Fact]
	public void ShareWritesThePngAndSharesTheTopLevel ()
	{
		Play ("type LevelField 12", "click CheatButton");
		string shared = Play ("click Share");
		Assert.Contains ("I have unlocked 12 locks", shared);
		Assert.DoesNotContain ("file://", shared);
		Assert.Contains ("getUriForFile(", shared);
		// Application.persistentDataPath is one temp folder kept across runs, so the PNG is picked
		// by its name appearing in the output; Single fails if none or several match.
		string png = Directory.GetFiles (Application.persistentDataPath, "*.png").Single (f => shared.Contains (f));
		// A PNG file starts with the byte 0x89 followed by the letters P, N and G.
		Assert.Equal (new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes (png).Take (4));
	}

	[Fact]
	public void CheatPanelSetsLevelAndKeysAndSwitchesFpsAdsAndUpdate ()
	{
		Play ("type LevelField abc", "type KeysField 5", "click CheatButton");
		Assert.Equal ((1, 0), (Pref ("TopLevel"), Pref ("Keys")));
		Play ("type LevelField 6", "click CheatButton");
		Assert.Equal ((6, 6, 5, "6"), (Pref ("TopLevel"), Pref ("CurrentLevel"), Pref ("Keys"), Lock));
		// The 60 follows from FrameTime: 1 / (1/60) rounds to 60. A second flip hides the FPS text
		// again.
		Assert.Contains ("60 FPS", Play ("toggle OnOffFPS"));
		Assert.DoesNotContain ("FPS", Play ("toggle OnOffFPS"));
		Play ("toggle OnOffAds", "toggle UseUpdate", "tap", "tap", "wait dot", "tap");
		Assert.Equal ("5", Lock);
		Assert.DoesNotContain ("ad:", Play ("tap", "wait 0.6", "tap", "click LevelsButton"));
		Play ("toggle OnOffAds");
		Assert.Equal (0, Pref ("BoughtNoAds"));
	}

	[Fact]
	public void SettingsSwitchSoundsAndVibration ()
	{
		Play ("type LevelField 2", "click CheatButton", "click SettingsButton", "click SoundButton", "click VibrationButton", "click SettingsBack", "tap");
		// After the two buttons, SoundsSet and VibrationsSet both hold 2, since an unset 0
		// switches to 2.
		Assert.Contains ("sound: hit", Play (Hits (1)));
		string unlock = Play (Hits (1));
		Assert.Contains ("sound: unlock", unlock);
		Assert.Contains ("vibrate 0,100,10,100 repeat -1", unlock);
		Play ("wait 0.6", "tap", "click SettingsButton", "click SoundButton", "click SettingsBack", "tap");
		string miss = Play ("tap");
		// Sound was switched a second time, from 2 to 1, while vibration stayed at 2.
		Assert.Equal ((1, 2), (Pref ("SoundsSet"), Pref ("VibrationsSet")));
		Assert.DoesNotContain ("sound:", miss);
		Assert.Contains ("vibrate", miss);
	}

	[Fact]
	public void LoggedInScoreIsPostedOnLevelUpAndDeletedOnReset ()
	{
		// FB.IsLoggedIn is static, so it is set back at the end for the tests that follow.
		Facebook.Unity.FB.IsLoggedIn = true;
		Assert.Contains ("facebook: POST /me/scores score=2", Play (Hits (1, "tap", "tap")));
		Assert.Contains ("facebook: DELETE /me/scores", Play ("click SettingsButton", "toggle DeleteScore", "toggle IAmSure", "click ResetButton"));
		Facebook.Unity.FB.IsLoggedIn = false;
	}
}
