/*
 * Wipes the chosen kinds of saved progress only while the confirmation toggle is on, then rebuilds
 * the round through the Manager. Without confirmation it sets the Running animator flag instead.
 */
using UnityEngine;
using SecPlayerPrefs;
using UnityEngine.UI;

public class RestartGame : MonoBehaviour 
{
	public Animator IAmSureAnimator;
	public Toggle DeleteScore, DeletePlayedGames, DeleteKeys, IAmSure;
	public Manager ManagerScript;
	public LevelSelect LevelSelectScript;
	public UI_LevelSelectMenu LevelSelectMenuScript;
	public GameObject LockCrown;

	public void Reset () 
	{
		if (IAmSure.isOn)
		{
			if (DeleteScore.isOn)
			{
				LockCrown.SetActive (false);
				SecurePlayerPrefs.SetInt ("TopLevel", 1);

				if (Facebook.Unity.FB.IsLoggedIn && FaceBookHolder.IsInternetConnection()) 
				{
					FaceBookHolder.DeleteScore();
				}

				// Level 1 is stored just long enough for the level menu to show level 1. Then 0 is
				// stored so the ResetGame call below takes its level-0 branch, which also clears
				// BoughtNoAds.
				SecurePlayerPrefs.SetInt ("CurrentLevel", 1);
				LevelSelectScript.InitStatusLVL ();
				SecurePlayerPrefs.SetInt ("CurrentLevel", 0);
			}
			if (DeletePlayedGames.isOn) 
			{
				SecurePlayerPrefs.SetInt ("Attempts", 0);
			}
			if (DeleteKeys.isOn) 
			{
				SecurePlayerPrefs.SetInt ("Keys", 0);
			}
			ManagerScript.ResetGame ();
			// Clearing the toggle makes every later wipe need a fresh confirmation.
			IAmSure.isOn = false;
		} 
		else if (IAmSure.isOn == false)
		{
			IAmSureAnimator.SetBool ("Running", true);
		}
	}

	public void IAmSureAnimationDone()
	{
		IAmSureAnimator.SetBool ("Running", false);
	}
}
