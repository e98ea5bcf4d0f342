/*
 * Idle state for a Usering, tagged NowStatus.Idel in the constructor. Every hook only logs its own
 * name: entering, leaving, and the update, fixed update and late update passes.
 */
using JetBrains.Annotations;
using UnityEngine;
using GameState;

public class Idel : StateBase,StatusInterface
{

    public Idel(Usering mainCO)
    {
        MainCO = mainCO;
        ThisStateType = NowStatus.Idel;

    }
    public override void InStatus(StatusInterface BeforeStatus, object[] obj1=null)
    {
        Debug.Log("InStatus:Idel");
    }

    public override void OutStatus(StatusInterface NextState, object[] obj1)
    {
        Debug.Log("OutStatus:Idel");
    }

    public override void StatusAIUpdate()
    {
      Debug.Log("StatusAIUpdate:Idel");
    }

    public override void StatusAIFixedUpdate()
    {
        Debug.Log("StatusAIFixedUpdate:Idel");
    }

    public override void StatusAILateUpdate()
    {
        Debug.Log("StatusAILateUpdate:Idel");
    }
}
