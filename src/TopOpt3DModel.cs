/*
 * A plain container for the voxel model: its resolution and lists of loads, supports and passive
 * elements. Entries are added and removed as given, with no check against the resolution and no
 * duplicate check.
 */
using System.Collections.Generic;

/// <summary>
/// The voxel model: its resolution and the loads, supports and passive elements in it.
/// </summary>
public class TopOpt3DModel
{
	public string name = "";
	public List<Load3D> loads = new List<Load3D>();
	public List<Support3D> supports = new List<Support3D>();
	public List<PassiveElement3D> passiveElements = new List<PassiveElement3D>();

	public TopOpt3DModel(Vec3i resolution)
	{
		ModelResolution = resolution;
	}

	public Vec3i ModelResolution { get; set; }

	public void AddLoad(Load3D load) { loads.Add(load); }

	/// <summary>
	/// List.Remove drops only the first matching entry. An entry that is not in the list is
	/// ignored.
	/// </summary>
	public void RemoveLoad(Load3D load) { loads.Remove(load); }

	public void AddSupport(Support3D support) { supports.Add(support); }

	public void RemoveSupport(Support3D support) { supports.Remove(support); }

	public void AddPassiveElement(PassiveElement3D pe) { passiveElements.Add(pe); }

	public void RemovePassiveElement(PassiveElement3D pe) { passiveElements.Remove(pe); }
}
