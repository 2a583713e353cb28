// Replacement for the SecPlayerPrefs asset: keeps the ints in PlayerPrefs as they are.
using UnityEngine;

namespace SecPlayerPrefs
{
	public static class SecurePlayerPrefs
	{
		public static int GetInt (string key) { return PlayerPrefs.GetInt (key); }
		public static void SetInt (string key, int value) { PlayerPrefs.SetInt (key, value); }
	}
}
