/*
 * Floating tip node. Show sets the text, starts the rect at y -100 and moves it to y 300 over 1.3
 * s, then calls Hide. Hide fades the node out over 0.3 s, then returns the prop children and the
 * node itself to the GameObjectPool.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UITipNode : MonoBehaviour
{
    [SerializeField]
    protected Canvas m_Canvas;

    [SerializeField]
    protected CanvasGroup m_CanvasGroup;

    [SerializeField]
    protected GraphicRaycaster m_GraphicRaycaster;

    [SerializeField]
    protected RectTransform m_Rect;

    [SerializeField]
    protected Text m_Content;

    [SerializeField]
    protected RectTransform m_PropParent;

    public void Show(string content, params PropData[] props)
    {
        this.m_Content.text = content;
        this.m_Rect.anchoredPosition = new Vector2(0, -100);
        m_Rect.DOAnchorPosY(300, 1.3f).onComplete = Hide;
        // Only prop ID 10001 adds anything: an icon plus a label, so Count 100 shows "X100". Other
        // IDs are skipped.
        for (int i = 0; i < props.Length; i++)
        {
            if (props[i].ItemID == 10001)
            {
                UITip.Icon(MonoSingleton<AtlasMenager>.GetSingleton().GetSprite(SpriteAtlaType.CommonAtlas, "图层521"), m_PropParent);
                UITip.Label(string.Format("X{0}", props[i].Count), m_PropParent);
            }
        }
    }

    public void Hide()
    {
        m_CanvasGroup.DOFade(0, 0.3f).onComplete = () =>
        {
            for (int i = 0; i < m_PropParent.childCount; i++)
            {
                // The content text may share this parent, so it is skipped and kept for reuse.
                if (m_PropParent.GetChild(i) != m_Content.transform)
                {
                    MonoSingleton<GameObjectPool>.GetSingleton().Release(m_PropParent.GetChild(i).gameObject);
                }
            }
            MonoSingleton<GameObjectPool>.GetSingleton().Release(gameObject);
            // Alpha goes back to 1 so the pooled node is visible the next time it is shown.
            m_CanvasGroup.alpha = 1;
        };
    }
}
