/*
 * Runs one-shot delays. AddDelay gives each delay a new id from a counter and stores its TimeData
 * and owner under that id. Update advances every delay by the frame time; once a delay is due, it
 * is removed and its callback is called.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 延时器：Utils.Delay 的计时在这里按游戏时间推进，到时回调一次后移除。
/// </summary>
public class TimeCenterManager : MonoSingleton<TimeCenterManager>
{
    Dictionary<int, TimeData> m_TimeDic = new Dictionary<int, TimeData>();
    Dictionary<int, object> m_OwnerDic = new Dictionary<int, object>();
    int m_LastID;

    public int AddDelay(object owner, float time, UnityAction callback)
    {
        TimeData data = new TimeData();
        data.TimeID = ++m_LastID;
        // LoopMin 1 with LoopCount starting from none makes each delay fire only once.
        data.LoopMin = 1;
        data.Interval = time;
        data.TargetTime = time;
        data.Callback = callback;
        // Ids only grow, so a cancelled id is never handed out again.
        m_TimeDic.Add(data.TimeID, data);
        m_OwnerDic.Add(data.TimeID, owner);
        return data.TimeID;
    }

    public void RemoveDelay(object owner, int id)
    {
        // The owner is compared by reference, so cancelling with a different owner leaves the
        // delay running.
        if (m_OwnerDic.ContainsKey(id) && m_OwnerDic[id] == owner)
        {
            m_TimeDic.Remove(id);
            m_OwnerDic.Remove(id);
        }
    }

    void Update()
    {
        // Loops over a copy of the ids, because callbacks and removals change the dictionary
        // during the loop. The ContainsKey check skips ids removed earlier in the same pass.
        foreach (int id in new List<int>(m_TimeDic.Keys))
        {
            if (!m_TimeDic.ContainsKey(id))
                continue;
            // 宿主已销毁，延时作废
            if (m_OwnerDic[id] is Object unityOwner && unityOwner == null)
            {
                // Owners that are not Unity objects are never dropped this way.
                RemoveDelay(m_OwnerDic[id], id);
                continue;
            }
            TimeData data = m_TimeDic[id];
            data.CurrentTime += Time.deltaTime;
            if (data.CurrentTime < data.TargetTime)
                continue;
            data.LoopCount++;
            data.TargetTime += data.Interval;
            if (data.LoopCount >= data.LoopMin)
                RemoveDelay(m_OwnerDic[id], id);
            data.Callback?.Invoke();
        }
    }
}
