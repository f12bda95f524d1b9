using UnityEngine;

/// <summary>
/// A load on one node: its position and force vector. Both setters raise OnUpdate.
/// </summary>
public class Load3D : Component3D {
	public event System.Action<Load3D> OnUpdate = (Load3D a) => { };

	Vec3i position;
	Vector3 load;

	public Load3D()
	{
	}

	public Load3D(Vec3i position, Vector3 load)
	{
		this.position = position;
		this.load = load;
	}

	public Load3D(Load3D other)
	{
		position = other.position;
		load = other.load;
	}

	public override Vec3i Position {
		get { return position; }
		set { position = value; OnUpdate(this); }
	}

	public Vector3 Load {
		get { return load; }
		set { load = value; OnUpdate(this); }
	}

	public override object Clone()
	{
		return new Load3D(this);
	}
}
