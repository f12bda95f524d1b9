using UnityEngine;

/// <summary>
/// The particles shown where material goes.
/// </summary>
public class DestroyParticleSystem : MonoBehaviour
{
	public static DestroyParticleSystem instance;

	void Awake()
	{
		instance = this;
	}

	public void AddParticle(Vec2i cell)
	{
		Vector3 centre = new Vector3(cell.x + 0.5f, cell.y + 0.5f, 0);
		GetComponent<ParticleSystem>().Emit(centre, Vector3.zero, 1, 1, Color.white);
	}
}
