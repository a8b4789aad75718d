using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts in the system language: Russian on a Russian system, else English.
/// </summary>
public static class LanguageController
{
	static Dictionary<string, string> english = new Dictionary<string, string>
	{
		{ "share", "Play the guitar on your phone with" },
		{ "app_name", "Guitar" }
	};
	static Dictionary<string, string> russian = new Dictionary<string, string>
	{
		{ "share", "Играй на гитаре в телефоне с приложением" },
		{ "app_name", "Гитара" }
	};
	public static string GetString(string key)
	{
		return (Application.systemLanguage == SystemLanguage.Russian ? russian : english)[key];
	}
}
