using SecPlayerPrefs;

/// <summary>
/// Settings window; its sound and vibration buttons reach the switches by message. 2 is on, 1 off.
/// </summary>
public class UI_Settings : UI_Window
{
	public void SwitchSounds ()
	{
		Switch ("SoundsSet");
	}

	public void SwitchVibrations ()
	{
		Switch ("VibrationsSet");
	}

	private void Switch (string key)
	{
		SecurePlayerPrefs.SetInt (key, SecurePlayerPrefs.GetInt (key) == 2 ? 1 : 2);
	}
}
