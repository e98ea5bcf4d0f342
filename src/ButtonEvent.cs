/*
 * Forwards pointer down, up and click events on this object to optional callbacks, passing the
 * event data and the component itself so one handler can serve several buttons and reach each
 * one's SelectedImage. A callback left null is skipped.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public class ButtonEvent : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public UnityAction<PointerEventData, ButtonEvent> onButtonPress { get; set; }

    public UnityAction<PointerEventData, ButtonEvent> onButtonUp { get; set; }

    public UnityAction<PointerEventData, ButtonEvent> onButtonClick { get; set; }

    [SerializeField]
    private Image m_SelectedImage;

    public Image SelectedImage
    {
        get
        {
            return m_SelectedImage;
        }
    }
    
    public void OnPointerDown(PointerEventData eventData)
    {
        if (onButtonPress != null)
        {
            onButtonPress(eventData, this);
        }
    }


    public void OnPointerUp(PointerEventData eventData)
    {
        if (onButtonUp != null)
        {
            onButtonUp(eventData, this);
        }
    }


    public void OnPointerClick(PointerEventData eventData)
    {
        if (onButtonClick != null)
        {
            onButtonClick(eventData, this);
        }
    }
}
