using UnityEngine;

public class UI_Adapter : MonoBehaviour
{
    public RectTransform m_transform;
    public float Y;

    /// <summary>
    /// Every enable moves the rect down by half of GetUnsafeAreaHeight(); OnDisable adds the same amount back,
    /// so the two calls must stay paired.
    /// </summary>
    private void OnEnable() {
        InitData();
    }

    public void InitData() {
        m_transform = GetComponent<RectTransform>();
        Y = m_transform.anchoredPosition.y - MonoSingleton<CanvasManager>.GetSingleton().GetUnsafeAreaHeight() / 2f;
        m_transform.anchoredPosition = new Vector2(m_transform.anchoredPosition.x, m_transform.anchoredPosition.y - MonoSingleton<CanvasManager>.GetSingleton().GetUnsafeAreaHeight() / 2f);
    }

    public void OnDisable() {
        m_transform.anchoredPosition = new Vector2(m_transform.anchoredPosition.x, m_transform.anchoredPosition.y + MonoSingleton<CanvasManager>.GetSingleton().GetUnsafeAreaHeight() / 2f);
    }
}
