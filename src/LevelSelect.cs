/*
 * Steps the stored current level up or down between 1 and the stored top level. It mirrors the
 * level in a label and two arrow images, and has the Manager rebuild the round after every step.
 */
using UnityEngine;
using SecPlayerPrefs;
using UnityEngine.UI;

public class LevelSelect : MonoBehaviour
{
	public Text LevelSelectText;
	public Manager ManagerScript;
	public Image Right;
	public Image Left;

	void Awake () 
	{
		InitStatusLVL ();
	}

	public void InitStatusLVL()
	{
		LevelSelectText.text = SecurePlayerPrefs.GetInt ("CurrentLevel").ToString ();
		// The right arrow shows only while below the top level, and the left only above level 1;
		// current 1 with top 1 hides both.
		if (SecurePlayerPrefs.GetInt ("TopLevel") == SecurePlayerPrefs.GetInt ("CurrentLevel")) {Right.enabled = false;} else {Right.enabled = true;}
		if (SecurePlayerPrefs.GetInt ("CurrentLevel") == 1) {Left.enabled = false;} else {Left.enabled = true;}
	}

	public void HigherLevel()
	{
		if (SecurePlayerPrefs.GetInt ("CurrentLevel") == SecurePlayerPrefs.GetInt ("TopLevel")) 
		{
			Right.enabled = false;
		} 
		else if (SecurePlayerPrefs.GetInt ("CurrentLevel") < SecurePlayerPrefs.GetInt ("TopLevel"))
		{
			Right.enabled = true;
			SecurePlayerPrefs.SetInt ("CurrentLevel", SecurePlayerPrefs.GetInt ("CurrentLevel") + 1);
		} 
		// Recomputes both arrows from the stored values, so this call settles their final state
		// whichever branch ran.
		InitStatusLVL ();
		ManagerScript.ResetGame ();
	}

	public void LowerLevel()
	{
		if (SecurePlayerPrefs.GetInt ("CurrentLevel") == 1) 
		{
			Left.enabled = false;
		} 
		else if (SecurePlayerPrefs.GetInt ("CurrentLevel") > 1)
		{
			Left.enabled = true;
			SecurePlayerPrefs.SetInt ("CurrentLevel", SecurePlayerPrefs.GetInt ("CurrentLevel") -1);
		} 
		InitStatusLVL ();
		ManagerScript.ResetGame ();
	}
}
