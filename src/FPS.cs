using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// While enabled, shows the frames per second of the last frame.
/// </summary>
public class FPS : MonoBehaviour
{
	public Text FPSText;

	void Update ()
	{
		FPSText.text = System.Math.Round (1f / Time.deltaTime).ToString () + " FPS";
	}
}
