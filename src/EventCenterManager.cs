/*
 * Keeps a list of listeners of any arity for each event type. The AddListener and RemoveListerner
 * overloads all go through Add and Remove. Each BroadCastEvent overload reaches only the listeners
 * whose delegate converts to its own Action type, so one event type can carry separate
 * no-argument, one-argument and two-argument listeners.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 事件中心：一个事件类型下可同时挂无参、一参、两参的监听，广播只发给参数相同的监听。
/// </summary>
public class EventCenterManager : MonoSingleton<EventCenterManager>
{
    Dictionary<EventType, List<Delegate>> m_EventDic = new Dictionary<EventType, List<Delegate>>();

    public void AddListener(EventType type, Action action) { Add(type, action); }
    public void AddListener<T>(EventType type, Action<T> action) { Add(type, action); }
    public void AddListener<T1, T2>(EventType type, Action<T1, T2> action) { Add(type, action); }

    public void RemoveListerner(EventType type, Action action) { Remove(type, action); }
    public void RemoveListerner<T>(EventType type, Action<T> action) { Remove(type, action); }
    public void RemoveListerner<T1, T2>(EventType type, Action<T1, T2> action) { Remove(type, action); }

    public void BroadCastEvent(EventType type)
    {
        // Listeners of another signature cast to null and are skipped without a message. For
        // example, BroadCastEvent<int> never reaches an Action<long> listener.
        foreach (Delegate d in GetListeners(type))
            (d as Action)?.Invoke();
    }
    public void BroadCastEvent<T>(EventType type, T arg)
    {
        foreach (Delegate d in GetListeners(type))
            (d as Action<T>)?.Invoke(arg);
    }
    public void BroadCastEvent<T1, T2>(EventType type, T1 arg1, T2 arg2)
    {
        foreach (Delegate d in GetListeners(type))
            (d as Action<T1, T2>)?.Invoke(arg1, arg2);
    }

    void Add(EventType type, Delegate action)
    {
        // A type's list is made on its first listener and is never removed, even when it becomes
        // empty.
        if (!m_EventDic.ContainsKey(type))
            m_EventDic.Add(type, new List<Delegate>());
        // Adding the same delegate twice stores it twice, so it runs twice per broadcast.
        m_EventDic[type].Add(action);
    }

    void Remove(EventType type, Delegate action)
    {
        if (m_EventDic.ContainsKey(type))
            m_EventDic[type].Remove(action);
    }

    // A copy, so a listener may add or remove listeners while the event is sent.
    Delegate[] GetListeners(EventType type)
    {
        return m_EventDic.ContainsKey(type) ? m_EventDic[type].ToArray() : new Delegate[0];
    }
}
