/*
 * Base for states of a StateMachine keyed by an enum. It holds the machine it was built with so
 * that subclasses can reach it. Every hook is an empty virtual method.
 */
using System;

/// <summary>
/// StateMachine 的状态：记住创建它的状态机，钩子默认为空。
/// </summary>
public class StateBase<TState, TContext> where TState : Enum
{
    protected StateMachine<TState, TContext> m_StateMachine;

    public StateBase(StateMachine<TState, TContext> stateMachine)
    {
        m_StateMachine = stateMachine;
    }

    public virtual void OnEnter() { }
    public virtual void OnExit() { }
    public virtual void Action() { }
    public virtual void Check() { }
    public virtual void FixedUpdate() { }
}
