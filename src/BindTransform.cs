using UnityEngine;

/// <summary>
/// Registers its own transform under BindType when it wakes.
/// </summary>
public class BindTransform : MonoBehaviour
{
    public BindTransformType BindType;

    void Awake()
    {
        SingletonBase<BindTransformManager>.Instance.Bind(BindType, transform);
    }
}
