/*
 * Hides its target once the 第一次打开百宝袋贷 guide step is over. If the step has already ended, Start
 * hides it at once; otherwise the target is hidden when the GuideOpenYuGuangBox event fires. The
 * listener is removed after it fires and again on destroy.
 */
using UnityEngine;

public class Guide_YueGuang_RoleChuShi : MonoBehaviour
{
    public Transform target;

    /// <summary>
    /// This is set only when Start subscribes, so RemoveEvent unregisters only a listener that was
    /// actually added.
    /// </summary>
    private bool isAdd;
    // Start is called before the first frame update
    void Start()
    {
        if (!SingletonBase<GuideManager>.Instance.IsEnd(GuideType.第一次打开百宝袋贷))
        {
            MonoSingleton<EventCenterManager>.GetSingleton().AddListener(EventType.GuideOpenYuGuangBox, GuideOpenYuGuangBoxEvent);
            isAdd = true;
        }
        else
        {
            GuideOpenYuGuangBoxEvent();
        }
    }

    private void GuideOpenYuGuangBoxEvent()
    {
        target.gameObject.SetActive(false);
        RemoveEvent();
    }

    private void RemoveEvent()
    {
        if (isAdd)
        {
            MonoSingleton<EventCenterManager>.GetSingleton().RemoveListerner(EventType.GuideOpenYuGuangBox, GuideOpenYuGuangBoxEvent);
        }
    }

    private void OnDestroy()
    {
        RemoveEvent();
    }
}
