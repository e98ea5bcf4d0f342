/*
 * Highlights the button being pressed. Init takes over each ButtonEvent's press and release
 * callbacks and hides every highlight, so it must run before any press is handled. A press clears
 * the previous highlight and shows white on the new one, and release hides it again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.Events;

public class SelectedTween: MonoBehaviour
{
    [SerializeField]
    private Color m_UnSelectedColor = new Color(1, 1, 1, 0);
    [SerializeField]
    private List<ButtonEvent> m_ButtonEventList;

    private ButtonEvent m_LastPressButton;


    public void Init()
    {
        for (int i = 0; i < m_ButtonEventList.Count; i++)
        {
            m_ButtonEventList[i].onButtonPress = OnButtonDown;
            m_ButtonEventList[i].onButtonUp = OnButtonUp;
            m_ButtonEventList[i].SelectedImage.color = m_UnSelectedColor;
        }
    }

    private void OnButtonDown(PointerEventData eventData, ButtonEvent buttonEvent)
    {
        if (m_LastPressButton != null)
        {
            m_LastPressButton.SelectedImage.color = m_UnSelectedColor;
        }
        buttonEvent.SelectedImage.color = Color.white;
        m_LastPressButton = buttonEvent;
    }

    private void OnButtonUp(PointerEventData eventData, ButtonEvent buttonEvent)
    {
        buttonEvent.SelectedImage.color = m_UnSelectedColor;
    }
}
