/*
 * Chooses the language code that localization lookups use.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Handle the language settings.
/// </summary>
public class SystemLanguage {
	/// <summary>
	/// The name of the app language.
	/// </summary>
	public const string APP_LANG = "app_language";

	/// <summary>
	/// Maps language names to localization codes; some names share a code, such as "tw" and
	/// "zh-Hant".
	/// </summary>
	public static Dictionary<string, string> languageMapping = new Dictionary<string, string>(){
		{"en", "en"},
		{"fr", "fr"},
		{"it", "it"},
		{"de", "de"},
		{"es", "es"},
		{"ja", "ja"},
		{"tr", "tr"},
		{"ru", "ru"},
		{"pt", "pt"},
		{"pt-PT", "pt"},
		{"zh", "zh_CN"},
		{"zh-Hans", "zs"}, //老zh
		{"tw", "zt"},
		{"zh-Hant", "zt"},
		{"ko", "ko"},
	};

	/// <summary>
	/// The looked-up name is fixed to "zh", so this returns "zh_CN".
	/// </summary>
	public static string GetSystemLanuage() {
		string language = "zh";

		if (languageMapping.ContainsKey (language)) {
			return languageMapping [language];
		}
		return languageMapping["en"];
	}

	public static string GetAppLanguage() {
		// A code saved under "app_language" in PlayerPrefs takes precedence; an empty or absent
		// value falls back to GetSystemLanuage.
		string language = PlayerPrefs.GetString(APP_LANG, string.Empty);
		if (string.IsNullOrEmpty (language)) {
			language = GetSystemLanuage ();
		}
		return language;
	}
}
