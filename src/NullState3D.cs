using UnityEngine;

/// <summary>
/// The input state in which no tool is active.
/// </summary>
public class NullState3D : MonoBehaviour
{
}
