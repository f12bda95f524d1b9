/*
 * Model-side support record: an integer grid position plus per-axis fixed flags. Setting Position
 * or Fixed raises OnUpdate, which Support3DWidget uses to move its marker; the constructors assign
 * fields directly and raise nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class Support3D : Component3D {
    /// <summary>
    /// Starts with an empty handler, so raising it needs no null check.
    /// </summary>
    public event System.Action<Support3D> OnUpdate = (Support3D a) => { };

    Vec3i position, fixedSupport;

    public Support3D()
    {
        position = new Vec3i();
        fixedSupport = new Vec3i();
    }
    public Support3D(Vec3i position, Vec3i fixedSupport)
    {
        this.position = position;
        this.fixedSupport = fixedSupport;
    }

    /// <summary>
    /// Used by Clone: the new support takes this one's position and fixed flags, but not the
    /// OnUpdate subscribers.
    /// </summary>
    public Support3D(Support3D other)
    {
        position = other.position;
        fixedSupport = other.fixedSupport;
    }

    public override Vec3i Position {
        get { return position; }
        set { position = value; OnUpdate(this); }
    }

    public Vec3i Fixed {
        get { return fixedSupport; }
        set { fixedSupport = value; OnUpdate(this); }
    }

    /// <summary>
    /// Six doubles per support, position then fixed flags: a support at (2,0,5) with flags (1,0,1)
    /// adds 2,0,5,1,0,1.
    /// </summary>
    public static double[] ToData(List<Support3D> list)
    {
        List<double> output = new List<double>();
        foreach (Support3D support in list) {
            output.Add(support.position.x);
            output.Add(support.position.y);
            output.Add(support.position.z);
            output.Add(support.fixedSupport.x);
            output.Add(support.fixedSupport.y);
            output.Add(support.fixedSupport.z);
        }
        return output.ToArray();
    }


    public override object Clone()
    {
        return new Support3D(this);
    }
}
