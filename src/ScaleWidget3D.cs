/*
 * Empty AbstractWidget subclass that adds no members of its own.
 */
using UnityEngine;

public class ScaleWidget3D : AbstractWidget
{
}
