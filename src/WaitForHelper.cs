/*
 * Hands out one shared WaitForSeconds for each seconds value, made on the first request for that
 * value. Keys are exact floats, so values computed slightly differently get separate objects.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 按秒数缓存 WaitForSeconds，协程循环里不必每次新建。
/// </summary>
public class WaitForHelper : SingletonBase<WaitForHelper>
{
    Dictionary<float, WaitForSeconds> m_WaitDic = new Dictionary<float, WaitForSeconds>();

    public WaitForSeconds GetWaitForSecond(float seconds)
    {
        if (!m_WaitDic.ContainsKey(seconds))
            m_WaitDic.Add(seconds, new WaitForSeconds(seconds));
        return m_WaitDic[seconds];
    }
}
