/*
 * Adds no members of its own; all behaviour comes from AbstractWidget.
 */
using UnityEngine;

public class MoveWidget3D : AbstractWidget
{
}
