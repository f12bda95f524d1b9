/*
 * Scene marker for a Support3D. SetSupport moves the model registration from the old support to
 * the new one and follows OnUpdate to keep the transform on the support's grid position. OnDestroy
 * takes the support out of the model.
 */
using UnityEngine;

public class Support3DWidget : MonoBehaviour
{
    Support3D support;
    TopOpt3DModel model;

    /// <summary>
    /// Must be set before SetSupport or OnDestroy run with a support, since both call the model.
    /// </summary>
    public TopOpt3DModel Model
    {
        set
        { 
            model = value;
        }
    }

    public void SetSupport(Support3D support)
    {
        if (this.support != null) {
            model.RemoveSupport(this.support);
            this.support.OnUpdate -= SupportUpdated;
        }

        this.support = support;
        if (this.support != null) {
            model.AddSupport(this.support);
            this.support.OnUpdate += SupportUpdated;
            // Called once by hand so the marker moves to the position right away, without waiting
            // for a change.
            SupportUpdated(support);
        }
    }

    public Support3D GetSupport3D()
    {
        return support;
    }

    void SupportUpdated(Support3D support)
    {
        transform.position = new Vector3(support.Position.x, support.Position.y, support.Position.z);
    }

    void OnDestroy()
    {
        if (support != null) {
            model.RemoveSupport(support);
        }
    }
}
