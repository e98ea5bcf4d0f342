/*
 * A generic state machine keyed by an enum. States are registered by ID, and ChangeState runs the
 * old state's OnExit and then the new state's OnEnter. The owner must forward its Update and
 * FixedUpdate calls. The first state added becomes current without OnEnter ever being called for
 * it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// <para>状态机工具类</para>
/// <para>此类实现状态的切换修改</para>
/// </summary>
/// <typeparam name="StateID">状态的枚举类型</typeparam>
/// <typeparam name="Value">状态接口的泛型类</typeparam>
public class StateMachine<StateID, Value> where StateID : Enum
{
    /// <summary>
    /// 保存状态的字典
    /// </summary>
    protected Dictionary<StateID, StateBase<StateID, Value>> m_StateDic;

    /// <summary>
    /// 状态的环境/状态拥有者
    /// </summary>
    public Value Context { get; private set; }

    /// <summary>
    /// 当前状态是否能转变成自己
    /// </summary>
    public bool CanTransitionToSelf { get; private set; }

    /// <summary>
    /// 当前状态的ID
    /// </summary>
    public StateID CurrentStateID { get; private set; }

    /// <summary>
    /// 当前状态
    /// </summary>
    public StateBase<StateID, Value> CurrentState { get; private set; }

    public StateMachine(Value context, bool canTransitionToSelf = true)
    {
        Context = context;
        CanTransitionToSelf = canTransitionToSelf;
        if (m_StateDic == null)
            m_StateDic = new Dictionary<StateID, StateBase<StateID, Value>>();
    }

    /// <summary>
    /// 增加一种状态
    /// </summary>
    /// <param name="id">状态的ID</param>
    /// <param name="state">状态的对象</param>
    public void AddState(StateID id, StateBase<StateID, Value> state)
    {
        // The first registered state becomes current before the duplicate check, and its OnEnter
        // is not called here.
        if (CurrentState == null)
        {
            CurrentStateID = id;
            CurrentState = state;
        }

        // A duplicate ID is logged and ignored, so the first state registered under that ID stays.
        if (m_StateDic.ContainsKey(id))
        {
            Debug.LogError($"状态ID:{id}已经存在，不能重复添加");
            return;
        }

        m_StateDic.Add(id, state);
    }

    /// <summary>
    /// 移除一个状态
    /// </summary>
    /// <param name="id"></param>
    public void RemoveState(StateID id)
    {
        if (!m_StateDic.ContainsKey(id))
        {
            Debug.LogWarning($"状态ID:{id}不存在，不需要移除");
            return;
        }

        // Removing the current state leaves CurrentState pointing at it, and it keeps running
        // until the next ChangeState.
        m_StateDic.Remove(id);
    }

    /// <summary>
    /// 切换成新的状态
    /// </summary>
    /// <param name="id">新状态的ID</param>
    public void ChangeState(StateID id)
    {
        // Equals compares the enum values. When self transitions are off, asking for the current
        // ID does nothing, and that includes the initial state set by AddState.
        if (Equals(CurrentStateID, id) && !CanTransitionToSelf)
            return;
        if (!m_StateDic.ContainsKey(id))
        {
            Debug.LogError($"状态ID:{id}不存在！");
            return;
        }

        // OnExit runs before the fields change, so during it CurrentStateID still holds the old
        // ID.
        CurrentState?.OnExit();
        CurrentStateID = id;
        CurrentState = m_StateDic[id];
        CurrentState.OnEnter();
    }

    /// <summary>
    /// 在monobehaviour的Update中执行
    /// </summary>
    public void Update()
    {
        CurrentState?.Action();
        // CurrentState is read again here, so if Action switched the state, Check runs on the new
        // state in the same call.
        CurrentState?.Check();
    }

    /// <summary>
    /// 在monobehaviour的FixedUpdate中执行
    /// </summary>
    public void FixedUpdate()
    {
        CurrentState?.FixedUpdate();
    }
}
