/*
 * Entrance state. Entering plays Show once and schedules the landing effect 0.35 s later. When
 * Show completes, the callback registered here switches to Idle. Exiting stops the animation,
 * cancels the pending delay and hides the effect.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class RoleShowState : StateBase<RoleState, RoleController>
{
    private int m_TimeID;
    private ParticleSystem m_Effect;
    public RoleShowState(StateMachine<RoleState, RoleController> stateMachine) : base(stateMachine)
    {
        stateMachine.Context.AddAnimationEvent(RoleState.Show, OnComplete);
        // The effect child is optional; if it is missing, every m_Effect call below does nothing.
        m_Effect = stateMachine.Context.transform.Find("luodiyan")?.GetComponent<ParticleSystem>();
    }

    public override void OnEnter()
    {
        m_StateMachine.Context.DragonBone.animation.Play(m_StateMachine.Context.GetAnimationName(RoleState.Show), 1);
        // Cancelling first keeps a quick re-entry from leaving two delayed effect plays pending.
        Utils.CancelDelay(this, m_TimeID);
        m_TimeID = Utils.Delay(this, 0.35f, PlayEffect);
    }

    public override void OnExit()
    {
        m_StateMachine.Context.DragonBone.animation.Stop(m_StateMachine.Context.GetAnimationName(RoleState.Show));
        // Leaving before 0.35 s cancels the delay so the effect doesn't appear after the state
        // ends.
        Utils.CancelDelay(this, m_TimeID);
        m_Effect?.Stop();
        m_Effect?.gameObject.SetActive(false);
    }


    private void OnComplete()
    {
        m_StateMachine.Context.ChangeState(RoleState.Idle);
    }

    private void PlayEffect()
    {
        m_Effect?.gameObject.SetActive(true);
        m_Effect?.Play();
    }
}
