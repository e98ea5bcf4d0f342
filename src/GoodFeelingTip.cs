/*
 * Shows a floating favorability-gain tip. Peek builds a row of sprites from a fixed label, a plus
 * sign and each digit of the value, then jumps the row upward from the given anchor. When the jump
 * ends, Hide fades the group out, hands the child sprites and then the tip itself to
 * GameObjectPool.Release, and restores alpha.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

/*负责 弹出好感度增加的 提示。
 */
public class GoodFeelingTip : MonoBehaviour
{
    [SerializeField] protected Canvas m_Canvas;
    [SerializeField] protected CanvasGroup m_CanvasGroup;
    [SerializeField] protected RectTransform m_Rect;

    public void Peek(int value, Vector2 anchorPos, int layer = 0)
    {
        m_Canvas.sortingOrder = layer;

        m_Rect.localScale = Vector3.one * 0.6f;
        LoadSprite("好感度");
        LoadSprite('+');
        string valueStr = value.ToString();
        // Each digit becomes its own sprite, so 25 yields the label, '+', '2' and '5' in that
        // order.
        for (int i = 0; i < valueStr.Length; i++)
        {
            LoadSprite(valueStr[i]);
        }
        m_Rect.anchoredPosition = anchorPos;
       
        m_Rect.DOJumpAnchorPos(anchorPos + Vector2.up * 160, 120, 1, 1.5f).onComplete = () =>
        {
            Hide();
        };
    }
    Image LoadSprite(char value)
    {
        return LoadSprite(value.ToString());
    }
    Image LoadSprite(string value)
    {
        var img = UITip.Icon(AtlasMenager.Instance.GetSprite(SpriteAtlaType.CommonAtlas, SpriteName:value), m_Rect);
        // Moving each new sprite to the end keeps the visual order the same as the call order in
        // Peek.
        img.rectTransform.SetAsLastSibling();
        img.SetNativeSize();
        img.transform.ResetLocalScale();
        return img;
    }
    public void Hide()
    {
        m_CanvasGroup.DOFade(0, 0.3f).onComplete = () =>
        {
            for (int i = 0; i < m_Rect.childCount; i++)
            {
                GameObjectPool.Instance.Release(m_Rect.GetChild(i).gameObject);
            }
            GameObjectPool.Instance.Release(gameObject);
            // Alpha goes back to 1 after release so that a pooled tip reused by a later Peek
            // starts visible.
            m_CanvasGroup.alpha = 1;
        };
    }

}
