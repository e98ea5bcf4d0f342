using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A view that UIManager loads once and opens and closes on a layer; closed, it stays loaded and
/// hidden.
/// </summary>
public class UIPanel : UIBase
{
    /// <summary>
    /// Each of these buttons closes the panel.
    /// </summary>
    [SerializeField]
    protected List<Button> m_CloseButtonList = new List<Button>();

    /// <summary>
    /// Runs every time the panel closes.
    /// </summary>
    public UnityAction onClose;

    /// <summary>
    /// Closes the panel when the back key (Escape) was pressed; panels call it from OnUpdate.
    /// </summary>
    protected virtual void OnAndroidReturn()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SingletonBase<UIManager>.Instance.ClosePanel(GetType());
        }
    }

    internal void InitUI()
    {
        m_CanvasGroup = GetComponent<CanvasGroup>();
        SetVisible(false);
        foreach (Button button in m_CloseButtonList)
        {
            button.onClick.AddListener(() => SingletonBase<UIManager>.Instance.ClosePanel(GetType()));
        }
        OnInit();
        AddListener();
    }

    internal void OpenUI()
    {
        OnOpen();
        OpenTween();
        OpenAudio();
    }

    internal void CloseUI()
    {
        CloseTween();
        OnClose();
        onClose?.Invoke();
    }
}
