using UniRx;
using UnityEngine;

public class VSharedPreferences : MonoBehaviour
{
	/// <summary>
	/// Restores the settings, then saves each change; sound off silences the listener.
	/// </summary>
	public void init()
	{
		Preferences.soundEnabled.Value = PlayerPrefs.GetInt("sound", 1) == 1;
		Preferences.vibrationEnabled.Value = PlayerPrefs.GetInt("vibration", 1) == 1;
		Preferences.soundEnabled.Subscribe(on =>
		{
			PlayerPrefs.SetInt("sound", on ? 1 : 0);
			AudioListener.volume = on ? 1 : 0;
		});
		Preferences.vibrationEnabled.Subscribe(on => PlayerPrefs.SetInt("vibration", on ? 1 : 0));
	}
}
