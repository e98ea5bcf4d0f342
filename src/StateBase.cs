/*
 * Base for the states that a Usering's GameStateBox switches between. It holds the owner plus
 * shared navigation, animation, target and speed fields. It gives empty virtual hooks for
 * entering, leaving and the three update passes, so subclasses override only what they need.
 */
using UnityEngine;
using UnityEngine.AI;
using System;
using GameState;
using Random = UnityEngine.Random;

public class StateBase: MonoBehaviour
{

    public NowStatus ThisStateType; 
    public NowStatus FromType;

    public GameObject TargetObj;

    public NavMeshAgent MyNav;
    public Animator MyAni;
    public Usering MainCO;

    public Vector3 GoPos;
    public float MySpeed;

    public string MoveAniName;
    public float MoveAniSpeed;

    public float AtteckCoolDown;

    public virtual void InStatus(StatusInterface BeforeStatus, object[] obj1)
    {
        
    }
    public virtual  void OutStatus(StatusInterface NextState, object[] obj1)
    {
        
    }
    public virtual void StatusAIFixedUpdate()
    {
        
    }

    public virtual  void  StatusAILateUpdate()
    {
        
    }
    public virtual void  StatusAIUpdate()
    {
        
    }

    /// <summary>
    /// Returns the state tag as an int, the same form of number that Usering passes to SetNowState
    /// and Statuschange.
    /// </summary>
    public int StatusID()
    {
        return (int)ThisStateType;
    }

}
