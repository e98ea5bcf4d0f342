/*
 * Run state of the wishing game, entered by Start and Continue. Its constructor takes the lantern
 * click handler; entering and leaving do nothing.
 */
using UnityEngine;
using UnityEngine.Events;

public class WishingRunState : StateBase<WishingGameState, WishingGameManager>
{
    public WishingRunState(StateMachine<WishingGameState, WishingGameManager> stateMachine, UnityAction<WishingLanternBase> onClick) : base(stateMachine)
    {
    }

    public override void OnEnter()
    {
    }

    public override void OnExit()
    {
    }
}
