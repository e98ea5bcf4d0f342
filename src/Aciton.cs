/*
 * Action state for a Usering, tagged NowStatus.Action in the constructor; entering and each update
 * pass only log a line, leaving does nothing, and the fixed and late updates keep StateBase's
 * empty hooks.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.AI;
using GameState;

public class Aciton : StateBase,StatusInterface
{
    public Aciton(Usering mainCO)
    {
        MainCO = mainCO;
        ThisStateType = NowStatus.Action;
    }

    public override void InStatus(StatusInterface BeforeStatus, object[] obj1=null)
    {
        Debug.Log("InStatus:Aciton");
    }

    public override void OutStatus(StatusInterface NextState, object[] obj1)
    {
       
    }

    public override void StatusAIUpdate()
    {
        Debug.Log("StatusAIUpdate:Aciton");
    }
}
