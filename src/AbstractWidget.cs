/*
 * Empty abstract base class for Unity components used as widgets.
 */
using UnityEngine;

public abstract class AbstractWidget : MonoBehaviour
{
}
