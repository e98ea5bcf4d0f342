using UnityEngine;

/// <summary>
/// Hooks and state shared by panels and items. The CanvasGroup shows (alpha 1) and hides (alpha 0)
/// the view.
/// </summary>
public class UIBase : MonoBehaviour
{
    protected CanvasGroup m_CanvasGroup;

    public CanvasGroup CanvasGroup => m_CanvasGroup;

    public int Layer { get; private set; }

    /// <summary>
    /// Runs once, when the view is loaded.
    /// </summary>
    protected virtual void OnInit()
    {
    }

    /// <summary>
    /// Runs once, after OnInit.
    /// </summary>
    protected virtual void AddListener()
    {
    }

    protected virtual void OnOpen()
    {
    }

    protected virtual void OpenTween()
    {
        SetVisible(true);
    }

    protected virtual void OpenAudio()
    {
    }

    protected virtual void CloseTween()
    {
        SetVisible(false);
    }

    protected virtual void OnClose()
    {
    }

    /// <summary>
    /// Once a frame while open and UIManager.EnableClock is on.
    /// </summary>
    public virtual void OnUpdate()
    {
    }

    public virtual void SetLayer(int layer)
    {
        Layer = layer;
    }

    protected void SetVisible(bool visible)
    {
        m_CanvasGroup.alpha = visible ? 1 : 0;
        m_CanvasGroup.interactable = visible;
        m_CanvasGroup.blocksRaycasts = visible;
    }
}
