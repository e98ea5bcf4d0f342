/*
 * A guide version of the letter panel: its check button first hands this panel to the read
 * callback, if one is set, and then closes the panel.
 */
using UnityEngine;
using UnityEngine.Events;

public class Guide_LetterContentPanel : LetterContentPanel
{
    protected override void AddListener()
    {
        base.AddListener();
        m_CheckEventButton.onClick.AddListener(() =>
        {
            if (m_ReadCallback != null)
            {
                m_ReadCallback(this);
            }
        });
        m_CheckEventButton.onClick.AddListener(() =>
        {
            SingletonBase<UIManager>.Instance.ClosePanel(GetType());
        });
    }

    /// <summary>
    /// This override is empty and does not call the base OnClose, so closing runs no base cleanup.
    /// </summary>
    protected override void OnClose()
    {
        
    }
}
