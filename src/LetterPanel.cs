/*
 * Letter list panel that, when it opens, moves the scroll content to minus the viewport height and
 * plays the letter-unfold sound.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class LetterPanel : UIPanel
{
    [SerializeField]
    private ScrollRect m_ScrollRect;
    protected override void OpenTween()
    {
        base.OpenTween();
        Vector2 v2 = m_ScrollRect.content.anchoredPosition;
        v2.y = -m_ScrollRect.viewport.rect.height;
        m_ScrollRect.content.anchoredPosition = v2;
    }

    protected override void OpenAudio()
    {
        Utils.PlayAudio(this, AudioName.书信展开);
    }
}
