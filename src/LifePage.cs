/*
 * Page with a scroll view whose background, top bar and close button slide in when it opens.
 * OnInit caches the background and its target y, OnOpen positions the scroll content, and OnUpdate
 * hands back-key handling to the base class every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LifePage : UIPanel
{
    [SerializeField]
    protected RectTransform m_CloseRect;
    [SerializeField]
    protected RectTransform m_TopBar;
    [SerializeField]
    private ScrollRect m_ScrollRect;
    [SerializeField]
    private Transform Content;

    RectTransform rc;

    float moveY;
    protected override void OnInit()
    {//初始化

        base.OnInit();
        rc = Misc.findChild(transform, "BackGround").GetComponent<RectTransform>();
        // Authored y minus half the unsafe-area height; OpenTween tweens to this value, so OnInit
        // must run first.
        moveY = rc.anchoredPosition.y - MonoSingleton<CanvasManager>.GetSingleton().GetUnsafeAreaHeight() / 2f;

        foreach (var item in Life.Instance.GetAllRows())
        {
        }
    }
    protected override void OnClose()
    {//关闭执行的
        base.OnClose();
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        OnAndroidReturn();
    }

    protected override void OnOpen()
    {
        // Content y becomes minus the viewport height, e.g. -900 for a 900-high viewport.
        Vector2 v2 = m_ScrollRect.content.anchoredPosition;
        v2.y = -m_ScrollRect.viewport.rect.height ;
        m_ScrollRect.content.anchoredPosition = v2;
    }

    protected override void OpenTween()
    {
        base.OpenTween();
        // Both elements start off their resting spots, one width left and one height up, then
        // tween in over 0.4 seconds alongside the background.
        m_CloseRect.anchoredPosition = new Vector2(-m_CloseRect.rect.width, m_CloseRect.anchoredPosition.y);
        m_TopBar.anchoredPosition = new Vector2(m_TopBar.anchoredPosition.x, m_TopBar.rect.height);
        rc.DOAnchorPosY(moveY, 0.4f);
        m_TopBar.DOAnchorPosY(m_TopBar.GetComponent<UI_Adapter>().Y, 0.4f);

        m_CloseRect.DOAnchorPosX(0, 0.4f);
    }

    protected override void OnAndroidReturn()
    {
        base.OnAndroidReturn();
       
    }

}
