/*
 * Runs random game events drawn from configs grouped by GameEventType. A timer task and button
 * events roll against a per-type chance out of 10000, and that chance grows after each miss. On a
 * hit, one config whose conditions pass is drawn, its completions are applied, and the chance is
 * reset. Events triggered by id skip the roll and only check conditions. Any type present in
 * m_ConfigDic also needs an entry in m_EventPRDic.
 */
using System;
using System.Collections.Generic;
using VELBEVEX;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 这是一个游戏事件结构
/// 当一个条件被满足的时候将会执行一个类型的掉落
/// </summary>

internal class GameEventManager : SingletonBase<GameEventManager>
{
    /// <summary>
    /// 事件配置表  为了快速查找 Id --- 事件 
    /// </summary>
    Dictionary<int, GameEventConfig> m_GameEventConfigDic = new Dictionary<int, GameEventConfig>();
    /// <summary>
    /// 事件配置表  为了随机抽取事物用， 类型 -- 事件 
    /// </summary>
    Dictionary<GameEventType, List<GameEventConfig>> m_ConfigDic = new Dictionary<GameEventType, List<GameEventConfig>>() ;

    /// <summary>
    /// 事件抽取权                  类型 -- 强度（1 - 10000）
    /// </summary>
    Dictionary<GameEventType, int> m_EventPRDic = new Dictionary<GameEventType, int>();
    
    public override void Init()
    {
        Debug.LogError("------123---");
        MonoSingleton<TimeManager>.GetSingleton().AddTask(CheakTimerEvent,2);

        // Each event type gets one listener without and one with a List<int> parameter, so senders
        // may use either form.
        MonoSingleton<EventCenterManager>.GetSingleton().
            AddListener<GameEventType, List<int>>(EventType.BtnEvent, ButtonEvent);
        MonoSingleton<EventCenterManager>.GetSingleton().
            AddListener<GameEventType>(EventType.BtnEvent, ButtonEvent);

        MonoSingleton<EventCenterManager>.GetSingleton().AddListener<int>
            (EventType.TriggerEvent, ExecuteEvent);

        MonoSingleton<EventCenterManager>.GetSingleton().AddListener<int, List<int>>
    (EventType.TriggerEvent, ExecuteEvent);


    }
    /// <summary>
    /// 检查某个类型事件 被抽入几率
    /// 。
    /// </summary>
    /// <param name="type">类型</param>
    /// <returns></returns>
    bool CheakPRByType(GameEventType type)
    {
        //没有这个类型
        if(m_ConfigDic.ContainsKey(type)==false) return false;
        //未抽中
        if (CheakPR(m_EventPRDic[type]) == false)
        {
            //权重增加
            m_EventPRDic[type] += 100;
            // A miss raises the chance by 100. Starting from 0, the timer chance reaches 3000
            // after 30 misses in a row.
            return false;
        }
        //抽中
        return true;
    }

    /// <summary>
    /// 按几率抽取
    /// </summary>
    /// <param name="pr">几率 1-10000</param>
    /// <returns>是否被抽取</returns>
    bool CheakPR(int pr_)
    {
        //未抽中
        if (Common.Random(10000) > pr_)
        {
            // A roll above pr_ is a miss, so a larger pr_ gives more hits. With pr_ 3000, a roll
            // of 4500 misses.
            return false;
        }
        return true;
    }
    /// <summary>
    /// 触发对应类型的随机事件 
    /// </summary>
    /// <param name="type">  类型</param>
    /// <param name="param">参数</param>

    GameEventConfig GetTriggerEventConfigByType(GameEventType type, List<int> param = null)
    {

        if (CheakPRByType(type) == false)
        {
            return null;
        }
        var list = GetEventConfigByType(type, param);

        // The drawn config is taken before the pooled list is released on the next step, so the
        // release does not affect the value returned.
        var eventConfit = list.RandomDrawing();

        list.Release();

        return eventConfit;

    }


    /// <summary>
    /// 检查一个触发器事件
    /// </summary>
    void CheakTimerEvent()
    {
        var eventConfit = GetTriggerEventConfigByType(GameEventType.Timer);
        
        if(eventConfit ==null) return;
        EventCompletionFunc.Invoke(eventConfit.EventCompletion);

        // The timer chance goes back to 0 only after an event has actually fired.
        ResetBtnEventPR(GameEventType.Timer);
    }
    /// <summary>
    /// 获取某个类型的事一表
    /// </summary>
    /// <param name="type"></param>
    /// <param name="param"></param>
    /// <returns></returns>
    List<GameEventConfig> GetEventConfigByType(GameEventType type, List<int> param = null)
    {
        // The list comes from ListPool, and callers must Release it. Indexing m_ConfigDic[type]
        // relies on CheakPRByType having already found the key.
        var list = ListPool<GameEventConfig>.Get();

        var cfgList = m_ConfigDic[type];
        for (int i = 0; i < cfgList.Count; i++)
        {
            if (ConditionFunc.Invoke(cfgList[i].condition, param))
            {
                list.Add(cfgList[i]);
            }
        }
        return list;
    }



    /// <summary>
    /// 触发对应类型的随机事件    
    /// </summary>
    /// <param name="type">  类型</param>
    /// <param name="param">参数</param>
    void ButtonEvent(GameEventType type)
    {
        ButtonEvent(type, null);
    }
    void ButtonEvent(GameEventType type, List<int> param)
    {
        // Timer events are driven only by CheakTimerEvent, so a button event naming that type is
        // ignored.
        if (type == GameEventType.Timer)
        {
            return;
        }
        var eventConfit = GetTriggerEventConfigByType(type, param);
        if (eventConfit == null) return;
        EventCompletionFunc.Invoke(eventConfit.EventCompletion, param);
        ResetBtnEventPR(type);
    }

    void ExecuteEvent(int id)
    {
        ExecuteEvent(id, null);
    }
    /// <summary>
    /// Triggering by id skips the chance roll and leaves m_EventPRDic unchanged. Only the
    /// conditions decide, and param is passed to both the conditions and the completions.
    /// </summary>
    void ExecuteEvent(int id, List<int> param)
    {
        if (!m_GameEventConfigDic.ContainsKey(id))
        {
            Debug.LogError("没有该事件");
            return;
        }
        GameEventConfig config = m_GameEventConfigDic[id];
        if (ConditionFunc.Invoke(config.condition, param))
        {
            EventCompletionFunc.Invoke(config.EventCompletion,param);
        }
    }

    void ResetBtnEventPR(GameEventType type)
    {
        // The timer restarts from 0 and climbs through misses; other types restart from
        // ConstValue.BtnEventBasePR.
        if (type == GameEventType.Timer)
        {
            m_EventPRDic[type] = 0;
            return;
        }
        m_EventPRDic[type] = ConstValue.BtnEventBasePR;
    }
}
