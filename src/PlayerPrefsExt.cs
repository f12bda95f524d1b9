using UnityEngine;

public static class PlayerPrefsExt {
	/// <summary>
	/// Appends the letters and digits of DB.SERVER, so each server keeps its own prefs. For
	/// example, "level" with a server string "x-1" becomes "levelx1".
	/// </summary>
	public static string GetKey(string key) {
        string keyWDB = key;
        for (int i = 0; i < DB.SERVER.Length; i++)
        {
            if (System.Char.IsLetterOrDigit(DB.SERVER[i]))
                keyWDB += DB.SERVER[i];
        }
        return keyWDB;
	}

	/// <returns> The string with default resource from PlayerPrefs. If there are no string in PlayerPrefs with key key
	/// a resource with default value will be loaded from string  resourceName.
	/// </returns>
	public static string GetStringWithDefaultResource(string key, string resourceName = null) {
		// An empty stored value counts as missing. The fallback is the resource named
		// resourceName, or key, and the result stays empty if that resource is absent.
		string str = PlayerPrefs.GetString(GetKey(key), string.Empty);
		if(str == null || str.Length == 0) {
			if(resourceName == null || resourceName.Length == 0) {
				resourceName = key;
			}
			TextAsset ta = Resources.Load(resourceName, typeof(TextAsset)) as TextAsset;
			if(ta != null) {
				str = ta.text;
			}
		}
		return str;
	}
	
	public static void SetString(string key, string value) {
		PlayerPrefs.SetString(GetKey(key), value);
	}
}
