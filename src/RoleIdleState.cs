/*
 * Idle state. Entering plays the Idle animation with play count -1, unlike the single play of Show
 * and Click, and exiting stops it.
 */
using UnityEngine;

public class RoleIdleState : StateBase<RoleState, RoleController>
{
    public RoleIdleState(StateMachine<RoleState, RoleController> stateMachine) : base(stateMachine)
    {

    }

    public override void OnEnter()
    {
        m_StateMachine.Context.DragonBone.animation.Play(m_StateMachine.Context.GetAnimationName(RoleState.Idle), -1);
    }

    public override void OnExit()
    {
        m_StateMachine.Context.DragonBone.animation.Stop(m_StateMachine.Context.GetAnimationName(RoleState.Idle));
    }
}
