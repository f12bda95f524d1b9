/// <summary>
/// Holds a fixed snapshot of the model settings: resolution, load and support arrays, volume
/// constraint, visualisation type and threshold, symmetry, rmin and the passive-element data. All
/// of them are set once in the constructor. Valid tells whether the snapshot can be used.
/// </summary>
public class ModelUpdate3D
{
	public const int loadSize = 6;

	public const int supportSize = 6;

	public readonly Vec3i resolution;

	public readonly double[] loads;

	public readonly double[] supports;

	public readonly double volumeConstraint;

	public readonly VisualizationType visType;

	public readonly float visualizeTreshold;

	public readonly Vec3i symmetry;

	public readonly float rmin;

	public readonly short[] passiveElements;

	private bool validLoadAndSupports = false;

	public ModelUpdate3D(VisualizationType visType, double volumeConstraint, Vec3i resolution, double[] loads, double[] supports, float mcTreshold, Vec3i symmetry, float rmin, short[] passiveElements, bool validLoadAndSupports)
	{
		this.visType = visType;
		this.volumeConstraint = volumeConstraint;
		this.resolution = resolution;
		this.loads = loads;
		this.supports = supports;
		// The mcTreshold argument is stored as visualizeTreshold.
		visualizeTreshold = mcTreshold;
		this.symmetry = symmetry;
		this.rmin = rmin;
		this.passiveElements = passiveElements;
		this.validLoadAndSupports = validLoadAndSupports;
	}

	public bool Valid()
	{
		// Requires the caller's flag, a positive x resolution, and at least one entry in both
		// loads and supports; the y and z resolution are not checked.
		return validLoadAndSupports && resolution.x > 0 && loads.Length > 0 && supports.Length > 0;
	}

	public override string ToString()
	{
		// The arrays print as their type name, not their contents.
		return string.Format("[ModelUpdate3D: resolution={0}, loads={1}, supports={2}, volumeConstraint={3}, loadSize={4}, supportSize={5}, visType={6}, visualizeTreshold={7}, symmetry={8}, rmin={9}]", resolution, loads, supports, volumeConstraint, loadSize, supportSize, visType, visualizeTreshold, symmetry, rmin);
	}
}
