/*
 * Reuses objects through a stack. Get pops the most recently released item, or makes one with new
 * T(), runs the optional onGet hook and hands it out. Release runs onRelease and pushes the item
 * back. The pool has no size limit.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 对象池：取出时复用放回的对象，没有就新建。
/// </summary>
public class ObjectPool<T> where T : new()
{
    Stack<T> m_Free = new Stack<T>();
    Action<T> m_OnGet;
    Action<T> m_OnRelease;

    public ObjectPool(Action<T> onGet, Action<T> onRelease)
    {
        m_OnGet = onGet;
        m_OnRelease = onRelease;
    }

    public T Get()
    {
        T item = m_Free.Count > 0 ? m_Free.Pop() : new T();
        m_OnGet?.Invoke(item);
        return item;
    }

    public void Release(T item)
    {
        m_OnRelease?.Invoke(item);
        m_Free.Push(item);
    }
}

/// <summary>
/// 列表池：放回时清空。
/// </summary>
public static class ListPool<T>
{
    /// <summary>
    /// Static per element type, so ListPool&lt;int&gt; and ListPool&lt;string&gt; use separate
    /// pools. Clearing on release means Get always returns an empty list.
    /// </summary>
    static ObjectPool<List<T>> s_Pool = new ObjectPool<List<T>>(null, list => list.Clear());

    public static List<T> Get()
    {
        return s_Pool.Get();
    }

    public static void Release(List<T> list)
    {
        s_Pool.Release(list);
    }
}
