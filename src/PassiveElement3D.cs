using System.Collections.Generic;

public class PassiveElement3D
{
	public Vec3i position;

	public PassiveElementType3D material;

	/// <summary>
	/// Layout: void, material and override counts, then x,y,z per element grouped in that order.
	/// Two void plus one material gives 3+3*3=12 shorts.
	/// </summary>
	public static short[] GetData(List<PassiveElement3D> elems)
	{
		List<Vec3i> list = new List<Vec3i>();
		List<Vec3i> list2 = new List<Vec3i>();
		List<Vec3i> list3 = new List<Vec3i>();
		List<List<Vec3i>> list4 = new List<List<Vec3i>>();
		list4.Add(list);
		list4.Add(list2);
		list4.Add(list3);
		List<PassiveElement3D>.Enumerator enumerator = elems.GetEnumerator();
		while (enumerator.MoveNext())
		{
			PassiveElement3D current = enumerator.Current;
			// Any other material value is dropped and not counted.
			switch (current.material)
			{
			case PassiveElementType3D.Void:
				list.Add(current.position);
				break;
			case PassiveElementType3D.Material:
				list2.Add(current.position);
				break;
			case PassiveElementType3D.OverrideMaterial:
				list3.Add(current.position);
				break;
			}
		}
		// Counts and coordinates are cast to short, so values above 32767 wrap around.
		short[] array = new short[3 + (list.Count + list2.Count + list3.Count) * 3];
		array[0] = (short)list.Count;
		array[1] = (short)list2.Count;
		array[2] = (short)list3.Count;
		int num = 3;
		List<List<Vec3i>>.Enumerator enumerator2 = list4.GetEnumerator();
		while (enumerator2.MoveNext())
		{
			List<Vec3i>.Enumerator enumerator3 = enumerator2.Current.GetEnumerator();
			while (enumerator3.MoveNext())
			{
				Vec3i current2 = enumerator3.Current;
				for (int i = 0; i < 3; i++)
				{
					array[num] = (short)current2[i];
					num++;
				}
			}
		}
		return array;
	}
}
