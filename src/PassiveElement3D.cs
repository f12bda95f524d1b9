/*
 * Packs a list of fixed cells into a flat short array for the model.
 */
using System.Collections.Generic;

public class PassiveElement3D
{
	public Vec3i position;

	public PassiveElementType3D material;

	/// <summary>
	/// Produces three counts (void, material, override material) followed by x, y, z triples
	/// grouped in that order. For example, a void at (1,2,3) and a material at (4,5,6) give
	/// [1,1,0,1,2,3,4,5,6]. An empty list gives [0,0,0].
	/// </summary>
	public static short[] GetData(List<PassiveElement3D> elems)
	{
		List<Vec3i> voids = new List<Vec3i>();
		List<Vec3i> materials = new List<Vec3i>();
		List<Vec3i> overrideMaterials = new List<Vec3i>();
		List<List<Vec3i>> groups = new List<List<Vec3i>>();
		groups.Add(voids);
		groups.Add(materials);
		groups.Add(overrideMaterials);
		foreach (PassiveElement3D elem in elems)
		{
			// Elements whose material matches none of the three cases are left out of both the
			// counts and the data.
			switch (elem.material)
			{
			case PassiveElementType3D.Void:
				voids.Add(elem.position);
				break;
			case PassiveElementType3D.Material:
				materials.Add(elem.position);
				break;
			case PassiveElementType3D.OverrideMaterial:
				overrideMaterials.Add(elem.position);
				break;
			}
		}
		short[] data = new short[3 + (voids.Count + materials.Count + overrideMaterials.Count) * 3];
		// The counts and coordinates are cast to short, so they fit only up to 32767.
		data[0] = (short)voids.Count;
		data[1] = (short)materials.Count;
		data[2] = (short)overrideMaterials.Count;
		int index = 3;
		// Goes through the groups in the order they were added, which must match the order of the
		// counts in the header.
		foreach (List<Vec3i> group in groups)
		{
			foreach (Vec3i position in group)
			{
				for (int i = 0; i < 3; i++)
				{
					data[index] = (short)position[i];
					index++;
				}
			}
		}
		return data;
	}
}
