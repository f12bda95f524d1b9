/*
 * Converts vectors, quaternions and int arrays to and from ArrayLists of doubles for
 * serialization. Each ToJSON method writes components as doubles, and the matching reader unboxes
 * each entry as a double, so a list holding ints or floats throws on reading. Arrays are stored
 * flat, component after component, not as nested lists.
 */
using UnityEngine;
using System.Collections;

public static class JSONExt
{

	#region serialization helper
	public static ArrayList ToJSON (this Vector3 v)
	{
		ArrayList list = new ArrayList();
		list.Add((double)v.x);
		list.Add((double)v.y);
		list.Add((double)v.z);
		return list;
	}

	public static ArrayList ToJSON (this Quaternion v)
	{
		ArrayList list = new ArrayList();
		list.Add((double)v.x);
		list.Add((double)v.y);
		list.Add((double)v.z);
		list.Add((double)v.w);
		return list;
	}

	/// <summary>
	/// Two vectors become six numbers: x, y, z, x, y, z.
	/// </summary>
	public static ArrayList ToJSON (this Vector3[] v)
	{
		ArrayList list = new ArrayList();
		foreach (Vector3 vec in v) {
			list.Add((double)vec.x);
			list.Add((double)vec.y);
			list.Add((double)vec.z);
		}
		return list;
	}
	
	public static Vector3[] Vector3ArrayJSON(object o)
	{
		ArrayList list = o as ArrayList;
		// Integer division drops a trailing partial triple, so seven numbers give two vectors.
		Vector3[] v = new Vector3[list.Count / 3];
		for (int i=0; i<v.Length; i++) {
			v[i] = new Vector3((float)(double)list[i * 3], (float)(double)list[i * 3 + 1], (float)(double)list[i * 3 + 2]);
		}
		return v;
	}

	public static ArrayList ToJSON (this Vector2[] v)
	{
		ArrayList list = new ArrayList();
		foreach (Vector2 vec in v) {
			list.Add((double)vec.x);
			list.Add((double)vec.y);
		}
		return list;
	}
	
	public static Vector2[] Vector2ArrayJSON(object o)
	{
		ArrayList list = o as ArrayList;
		// An odd count drops the last number, so five numbers give two vectors.
		Vector2[] v = new Vector2[list.Count / 2];
		for (int i=0; i<v.Length; i++) {
			v[i] = new Vector2((float)(double)list[i * 2], (float)(double)list[i * 2 + 1]);
		}
		return v;
	}
	
	public static Vector3 Vector3JSON(object o)
	{
        ArrayList list = (ArrayList)o;
		Vector3 v = new Vector3();
		for (int i=0; i<3; i++) {
			v[i] = (float)(double)list[i];
		}
		return v;
	}

	public static ArrayList ToJSON (this Vec3i v)
	{
		ArrayList list = new ArrayList();
		for (int i=0; i<3; i++) {
			list.Add((double)v[i]);
		}
		return list;
	}

	public static Vec3i Vec3iJSON(object o)
	{
		ArrayList list = (ArrayList)o;
		Vec3i v = new Vec3i();
		for (int i=0; i<3; i++) {
			// Entries are rounded, not truncated as in HashtableExt.TryGetVec3i, so 2.6 gives 3.
			v[i] = Mathf.RoundToInt((float)(double)list[i]);
		}
		return v;
	}
	
	public static ArrayList ToJSON (this int[] v)
	{
		ArrayList list = new ArrayList();
		foreach (int vec in v) {
			list.Add((double)vec);
		}
		return list;
	}
	
	public static int[] IntArrayJSON(object o)
	{
		ArrayList list = (ArrayList)o;
		int[] ret = new int[list.Count];
		for (int i=0; i<ret.Length; i++) {
			// Rounding uses Mathf.RoundToInt, so 1.5 and 2.5 both give 2.
			ret[i] = Mathf.RoundToInt((float)(double)list[i]);
		}
		return ret;
	}

    /// <summary>
    /// Components are read in the x, y, z, w order that ToJSON writes, and the result is returned
    /// without normalizing.
    /// </summary>
    public static Quaternion QuaternionJSON(object o)
    {
		ArrayList list = (ArrayList)o;
		Quaternion v = new Quaternion();
		v.x = (float)(double)list[0];
        v.y = (float)(double)list[1];
        v.z = (float)(double)list[2];
        v.w = (float)(double)list[3];
		return v;
	}
	#endregion
}
