/*
 * Reads and writes typed values in a Hashtable whose numbers are stored as doubles and whose
 * vectors are three-element ArrayLists of doubles. The Add methods write that list form, which the
 * vector getters read back. The scalar getters return the supplied fallback when the table is null
 * or lacks the key.
 */
using System.Collections;
using UnityEngine;

public static class HashtableExt
{
	public static object TryGet(this Hashtable hashtable, object key, object notFound)
	{
		if (hashtable == null) {
			return notFound;
		}
		if (hashtable.ContainsKey(key)) {
			return hashtable[key];
		}
		return notFound;
    }

	public static void AddVec3i(this Hashtable hashtable, object key, Vec3i val)
	{
		ArrayList arr = new ArrayList();
		for (int i = 0; i < 3; i++) {
			arr.Add((double)val[i]);
		}
		hashtable[key] = arr;
	}

	public static void AddVec3(this Hashtable hashtable, object key, Vector3 val)
	{
		ArrayList arr = new ArrayList();
		for (int i = 0; i < 3; i++) {
			arr.Add((double)val[i]);
		}
		hashtable[key] = arr;
	}

	/// <summary>
	/// Only a list of exactly three entries is read, and a missing key gives null here, so it
	/// returns notFound; each entry must be a boxed double and is truncated toward zero, so 2.9
	/// becomes 2.
	/// </summary>
	public static Vec3i TryGetVec3i(this Hashtable hashtable, object key, Vec3i notFound)
	{
		ArrayList arr = hashtable[key] as ArrayList;
		if (arr != null && arr.Count == 3) {
			Vec3i val = Vec3i.zero;
			for (int i = 0; i < 3; i++) {
				double d = (double)arr[i];
				val[i] = (int)d;
			}
			return val;
		}
		return notFound;
	}

	public static Vector3 TryGetVec3(this Hashtable hashtable, object key, Vector3 notFound)
	{
		// Any ArrayList is read as its first three doubles converted to float.
		ArrayList arr = hashtable[key] as ArrayList;
		if (arr != null) {
			Vector3 val = Vector3.zero;
			for (int i = 0; i < 3; i++) {
				double d = (double)arr[i];
				val[i] = (float)d;
			}
			return val;
		}
		return notFound;
	}

	public static double TryGetDouble(this Hashtable hashtable, object key, double notFound)
	{
		if (hashtable == null) {
			return notFound;
		}
		if (hashtable.ContainsKey(key)) {
			// The stored value must be a boxed double; unboxing another numeric type throws
			// InvalidCastException.
			return (double)hashtable[key];
		}
		return notFound;
	}

	public static string TryGetString(this Hashtable hashtable, object key, string notFound)
	{
		if (hashtable == null) {
			return notFound;
		}
		if (hashtable.ContainsKey(key)) {
			return (string)hashtable[key];
		}
		return notFound;
	}

	public static bool TryGetBool(this Hashtable hashtable, object key, bool notFound)
	{
		if (hashtable == null) {
			return notFound;
		}
		if (hashtable.ContainsKey(key)) {
			return (bool)hashtable[key];
		}
		return notFound;
	}

	public static int TryGetInt(this Hashtable hashtable, object key, int notFound)
	{
		if (hashtable == null) {
			return notFound;
		}
		if (hashtable.ContainsKey(key)) {
			double ret = (double)hashtable[key];
			// Mathf.RoundToInt rounds halves to even, so a stored 2.5 gives 2; going through float
			// loses precision above about 16 million.
			return Mathf.RoundToInt((float)ret);
		}
		return notFound;
	}

	public static long TryGetLong(this Hashtable hashtable, object key, long notFound)
	{
		if (hashtable == null) {
			return notFound;
		}
		if (hashtable.ContainsKey(key)) {
			double ret = (double)hashtable[key];
			// System.Math.Round also rounds halves to even by default, so 3.5 gives 4, and staying
			// in double keeps more precision than TryGetInt.
			return (long)System.Math.Round(ret);
		}
		return notFound;
	}

	public static float TryGetFloat(this Hashtable hashtable, object key, float notFound)
	{
		if (hashtable == null) {
			return notFound;
		}
		if (hashtable.ContainsKey(key)) {
			double ret = (double)hashtable[key];
			return (float)ret;
		}
		return notFound;
	}
}
