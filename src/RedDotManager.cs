using System;
using System.Collections.Generic;

/// <summary>
/// 红点：按类型通知刷新。No script registers a red dot yet, so a notice reaches nobody.
/// </summary>
public class RedDotManager : SingletonBase<RedDotManager>
{
    Dictionary<RedDotType, Action> m_NotifyDic;

    public void Initilize()
    {
        m_NotifyDic = new Dictionary<RedDotType, Action>();
    }

    public void NotifyAll(RedDotType type)
    {
        if (m_NotifyDic.ContainsKey(type))
            m_NotifyDic[type]?.Invoke();
    }
}
