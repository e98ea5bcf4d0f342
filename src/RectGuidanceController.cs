/*
 * Moves the Hole rectangle from where it is now to a target's position and size over a given time.
 * SetTarget records the start and end, and Update blends between them by linear interpolation on
 * each frame.
 */
using UnityEngine;

/// <summary>
/// 引导遮罩：把镂空区域 Hole 在给定时间内移到目标上，大小与目标一致（圆形取长边为直径）。
/// </summary>
public class RectGuidanceController : MonoBehaviour
{
    public RectTransform Hole;

    Vector3 m_FromPos;
    Vector3 m_ToPos;
    Vector2 m_FromSize;
    Vector2 m_ToSize;
    float m_Duration;
    float m_Time;

    public void SetTarget(RectTransform target, float time, MaskType maskType)
    {
        Vector2 size = new Vector2(target.rect.width, target.rect.height);
        if (maskType == MaskType.Circle)
        {
            // A circle uses the longer side for both, so a 200 x 80 target gives a 200 x 200 hole.
            float side = Mathf.Max(size.x, size.y);
            size = new Vector2(side, side);
        }
        // The move starts from the hole's current state, so changing the target during a move
        // carries on from wherever the hole is.
        m_FromPos = Hole.position;
        m_FromSize = Hole.sizeDelta;
        m_ToPos = target.position;
        m_ToSize = size;
        m_Duration = time;
        m_Time = 0;
        // A time of zero or less jumps at once. Update then does nothing, because m_Time 0 is not
        // below such a duration.
        if (time <= 0)
            Move(1);
    }

    void Update()
    {
        if (m_Time >= m_Duration)
            return;
        m_Time += Time.deltaTime;
        // On the last frame t can pass 1. Lerp clamps it, so the hole ends exactly on the target.
        Move(m_Time / m_Duration);
    }

    void Move(float t)
    {
        Hole.position = Vector3.Lerp(m_FromPos, m_ToPos, t);
        Hole.sizeDelta = Vector2.Lerp(m_FromSize, m_ToSize, t);
    }
}
