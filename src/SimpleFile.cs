/*
 * Stores named text files in CloudPrefs. Each file's content sits under the prefix plus its name,
 * and a JSON array of all names sits under dirKey. The constructor reads that list once. SaveFile
 * and DeleteFile keep the list and the stored directory in step and call CloudPrefs.Save after
 * each change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Runtime;
using System.Text;

public class SimpleFile
{
	const string prefix = "simplefile_";
	const string dirKey = "simplefile-dir";
	List<string> files = new List<string>();
	
	public SimpleFile()
	{
		string dir = CloudPrefs.GetString(dirKey, "[]");
		ArrayList arr = MiniJSON.jsonDecode(dir) as ArrayList;
		if (arr != null)
		{
			for (int i = 0; i < arr.Count; i++)
			{
				files.Add(arr[i].ToString());
			}
		}
	}
	
	/// <summary>
	/// Returns a copy, so callers can't change the directory list.
	/// </summary>
	public List<string> List()
	{
		return new List<string>(files);
	}
	
	/// <summary>
	/// A missing file comes back as an empty string.
	/// </summary>
	public string LoadFile(string name)
	{
		return CloudPrefs.GetString(prefix + name, string.Empty);
	}
	
	void SaveDir()
	{
		ArrayList arr = new ArrayList();
		for (int i = 0; i < files.Count; i++)
		{
			arr.Add(files[i]);
		}
		string arrString = MiniJSON.jsonEncode(arr);
		CloudPrefs.SetString(dirKey, arrString);
	}
	
	public void SaveFile(string name, string data)
	{
		// Overwriting an existing name leaves the directory unchanged.
		if (!files.Contains(name)) {
			files.Add(name);
			SaveDir();	
		}
		CloudPrefs.SetString(prefix + name, data);
		CloudPrefs.Save();
	}
	
	/// <summary>
	/// Deletes a file
	/// </summary>
	/// <param name='name'>
	/// Name.
	/// </param>
	public bool DeleteFile(string name)
	{
		if (files.Contains(name)) {
			files.Remove(name);
			SaveDir();
			CloudPrefs.DeleteKey(prefix + name);
			CloudPrefs.Save();
			return true;
		}
		return false;
	}
}
