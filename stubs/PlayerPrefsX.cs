// Replacement for the string-array prefs helper script: the array is kept in PlayerPrefs, a count and one key an item.
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool SetStringArray(string key, string[] stringArray)
	{
		PlayerPrefs.SetInt(key, stringArray.Length);
		for (int i = 0; i < stringArray.Length; i++) {
			PlayerPrefs.SetString(key + "_" + i, stringArray[i]);
		}
		return true;
	}

	public static string[] GetStringArray(string key)
	{
		string[] result = new string[PlayerPrefs.GetInt(key)];
		for (int i = 0; i < result.Length; i++) {
			result[i] = PlayerPrefs.GetString(key + "_" + i);
		}
		return result;
	}
}
