using UnityEngine;

/// <summary>
/// Preferences that are kept for the user, stored in PlayerPrefs.
/// </summary>
public static class CloudPrefs
{
	public static string GetString(string key, string defaultValue)
	{
		return PlayerPrefs.GetString(key, defaultValue);
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}

	public static void DeleteKey(string key)
	{
		PlayerPrefs.DeleteKey(key);
	}

	public static void Save()
	{
		PlayerPrefs.Save();
	}
}
