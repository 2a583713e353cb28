// Stand-in for the phone's vibrator: prints the vibration it would make.
using UnityEngine;

public static class Vibration
{
	public static void Vibrate () { Debug.Log ("vibrate"); }

	public static void Vibrate (long[] pattern, int repeat)
	{
		Debug.Log ("vibrate " + string.Join (",", pattern) + " repeat " + repeat);
	}
}
