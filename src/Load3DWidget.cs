/*
 * Keeps a scene marker in step with one Load3D in the model. SetLoad moves the model registration
 * and the OnUpdate subscription from the old load to the new one, and places the marker at once.
 * After that, every OnUpdate raised by the load moves the marker to its cell. OnDestroy takes the
 * load back out of the model.
 */
using UnityEngine;

public class Load3DWidget : MonoBehaviour
{
	private Load3D load;
	public TopOpt3DModel model;

	public void SetLoad(Load3D load)
	{
		// Takes the old load out of the model and unsubscribes from it first, so that an earlier
		// load is neither counted twice nor left moving this marker. Passing null only detaches.
		if (this.load != null)
		{
			this.model.RemoveLoad(this.load);
			this.load.OnUpdate -= LoadUpdated;
		}
		this.load = load;
		if (this.load != null)
		{
			this.model.AddLoad(load);
			this.load.OnUpdate += LoadUpdated;
			// Places the marker now rather than waiting for the load's first OnUpdate.
			this.LoadUpdated(load);
		}
	}

	public Load3D GetLoad3D()
	{
		return this.load;
	}

	private void LoadUpdated(Load3D load)
	{
		// Adds 0.5 so the marker sits at the centre of the voxel cell; for example, Position (2,
		// 0, 3) gives (2.5, 0.5, 3.5).
		transform.position = new Vector3(load.Position.x + 0.5f, load.Position.y + 0.5f, load.Position.z + 0.5f);
	}

	public Vec3i GetPosition()
	{
		return this.load.Position;
	}

	private void OnDrawGizmosSelected()
	{
		Debug.DrawLine(transform.position, transform.position + this.load.Load.normalized * 50f);
	}

	private void OnDestroy()
	{
		if (this.load != null)
		{
			this.model.RemoveLoad(this.load);
		}
	}
}
