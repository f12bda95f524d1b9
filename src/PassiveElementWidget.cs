/*
 * Ties a scene marker to one passive element. Setting an element moves its model registration from
 * the old element to the new one and places the marker at the centre of the cell. OnDestroy
 * removes it again.
 */
using UnityEngine;

public class PassiveElementWidget : MonoBehaviour
{
	public TopOpt3DModel model;

	private PassiveElement3D pe;

	public void SetPassiveElement3D(PassiveElement3D pe)
	{
		// Removes the old element first so the model never keeps a cell that this widget no longer
		// shows.
		if (this.pe != null)
		{
			model.RemovePassiveElement(this.pe);
		}
		this.pe = pe;
		if (this.pe != null)
		{
			model.AddPassiveElement(this.pe);
			PositionUpdated(this.pe.position);
		}
	}

	private void PositionUpdated(Vec3i position)
	{
		// The 0.5 offset centres the marker in the voxel cell.
		transform.position = new Vector3(position.x + 0.5f, position.y + 0.5f, position.z + 0.5f);
	}

	private void OnDestroy()
	{
		if (pe != null)
		{
			model.RemovePassiveElement(pe);
		}
	}
}
