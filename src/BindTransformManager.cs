using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Transforms that other panels reach by BindTransformType; BindTransform registers them.
/// </summary>
public class BindTransformManager : SingletonBase<BindTransformManager>
{
    readonly Dictionary<BindTransformType, Transform> m_Transforms = new Dictionary<BindTransformType, Transform>();

    public void Bind(BindTransformType type, Transform target)
    {
        m_Transforms[type] = target;
    }

    public Transform Get(BindTransformType type)
    {
        Transform target;
        m_Transforms.TryGetValue(type, out target);
        return target;
    }
}
