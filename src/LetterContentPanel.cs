/*
 * Shows one letter's title, body and sender, fading the CanvasGroup in and out. ShowLetter fills
 * the labels and stores a callback that runs when the panel closes. The check button fires
 * CheckEventCall, which is separate from that callback.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class LetterContentPanel : UIPanel
{
    [SerializeField]
    private Text m_LetterNameLabel;
    [SerializeField]
    private Text m_LetterContentLabel;
    [SerializeField]
    private Text m_AddresserNameLabel;
    [SerializeField]
    protected Button m_CheckEventButton;
    /// <summary>
    /// One fade duration for both opening and closing.
    /// </summary>
    private float m_DurationTime = 0.6f;
    protected UnityAction<LetterContentPanel> m_ReadCallback;

    public UnityAction<LetterContentPanel> CheckEventCall { get; set; }
    protected override void AddListener()
    {
        m_CheckEventButton.AddListener(OnEventTrigger);
    }

    void OnEventTrigger()
    {
        CheckEventCall?.Invoke(this);
    }
    public void ShowLetter(string title, string content, string addresserName, UnityAction <LetterContentPanel> callback = null)
    {
        m_LetterNameLabel.text = title;
        m_LetterContentLabel.text = content;
        m_AddresserNameLabel.text = "--"+addresserName;
        this.m_ReadCallback = callback;
    }

    protected override void OnInit()
    {
        // Starting fully transparent lets the first OpenTween fade up from zero.
        m_CanvasGroup.alpha = 0;
    }

    protected override void OpenTween()
    {
        m_CanvasGroup.DOFade(1,m_DurationTime);
        // Input is switched on at once rather than after the fade, so the panel accepts clicks
        // while it is still fading in; CloseTween blocks input at once in the same way.
        m_CanvasGroup.interactable = true;
        m_CanvasGroup.blocksRaycasts = true;
    }
    protected override void CloseTween()
    {
        m_CanvasGroup.DOFade(0, m_DurationTime);
        m_CanvasGroup.interactable = false;
        m_CanvasGroup.blocksRaycasts = false;
    }

    protected override void OnClose()
    {
        // Runs on every close, whatever triggered it, and the callback stays set until the next
        // ShowLetter.
        m_ReadCallback?.Invoke(this);
    }


}
