/*
 * Removes from a name every character that is invalid in file names or paths, plus slashes and
 * spaces, so "a b/c" becomes "abc".
 */
using System;
using System.IO;

public class IOUtil{
	
	public IOUtil()
	{
		
	}

	public static String RemoveInvalidChars(String filename)
	{
		string additional = new string(Path.GetInvalidFileNameChars())
			+ new string(System.IO.Path.GetInvalidPathChars());
		additional += "/\\ ";
		foreach (char c in additional)
			filename = filename.Replace(c.ToString(), String.Empty);
		return filename;
	}
}
