using UnityEngine;
using UnityEngine.UI;
using SecPlayerPrefs;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using Facebook.Unity;

/// <summary>
/// The Facebook side: the challengers shown on start and the player's score, which is TopLevel.
/// </summary>
public class FaceBookHolder : MonoBehaviour
{
	public Text NumberOfChallaners;

	public static bool IsInternetConnection()
	{
		return NetworkInterface.GetIsNetworkAvailable ();
	}

	public static void SetScore()
	{
		FB.API ("/me/scores", HttpMethod.POST, new Dictionary<string, string> { { "score", SecurePlayerPrefs.GetInt ("TopLevel").ToString () } });
	}

	public static void DeleteScore()
	{
		FB.API ("/me/scores", HttpMethod.DELETE);
	}
}
