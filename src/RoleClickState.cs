/*
 * Click reaction state. Entering plays the Click animation once, and exiting stops it. When the
 * animation completes, the callback this constructor registers returns the role to Idle.
 */
using UnityEngine;
using UnityEngine.Events;

public class RoleClickState : StateBase<RoleState, RoleController>
{
    public RoleClickState(StateMachine<RoleState, RoleController> stateMachine) : base(stateMachine)
    {
        // AddAnimationEvent keeps the first callback per state, so this registration only takes
        // effect if nothing else claimed Click.
        stateMachine.Context.AddAnimationEvent(RoleState.Click, OnComplete);
    }

    public override void OnEnter()
    {
        m_StateMachine.Context.DragonBone.animation.Play(m_StateMachine.Context.GetAnimationName(RoleState.Click), 1);
    }

    public override void OnExit()
    {
        m_StateMachine.Context.DragonBone.animation.Stop(m_StateMachine.Context.GetAnimationName(RoleState.Click));
    }

    private void OnComplete()
    {
        m_StateMachine.Context.ChangeState(RoleState.Idle);
    }
}
