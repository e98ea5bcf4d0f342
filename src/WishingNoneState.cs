/*
 * None state of the wishing game, entered by the Exit button; entering and leaving it do nothing.
 */
using UnityEngine;

public class WishingNoneState : StateBase<WishingGameState, WishingGameManager>
{
    public WishingNoneState(StateMachine<WishingGameState, WishingGameManager> stateMachine) : base(stateMachine)
    {
    }

    public override void OnEnter()
    {
    }

    public override void OnExit()
    {
    }
}
