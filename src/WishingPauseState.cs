/*
 * Pause state of the wishing game, entered by the Pause button; entering and leaving it do
 * nothing.
 */
using UnityEngine;

public class WishingPauseState : StateBase<WishingGameState, WishingGameManager>
{ 
    public WishingPauseState(StateMachine<WishingGameState, WishingGameManager> stateMachine) : base(stateMachine)
    {
    }

    public override void OnEnter()
    {
    }

    public override void OnExit()
    {
    }
}
