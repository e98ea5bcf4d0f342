/*
 * Owns a GameStateBox: Start registers an idle and an action state, then enters idle. Update
 * drives the box every frame, and BT1 and BT2 switch it to idle or action.
 */
using System;
using GameState;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Experimental.GlobalIllumination;

public class Usering : MonoBehaviour
{
    public GameStateBox Mystatus;

    void Start()
    {
        
        Mystatus = new GameStateBox();
        Mystatus.RegistState(new Idel(this));
        Mystatus.RegistState(new Aciton(this));
        
        
        Mystatus.SetNowState((int)NowStatus.Idel);

        
        
        
    }
    
    void  Update()
    {
        Mystatus.OnUpdate();
    }


    public void BT1()
    {
        Mystatus.Statuschange((int)NowStatus.Idel);
    }

    public void BT2()
    {
        Mystatus.Statuschange((int)NowStatus.Action);
    }

     
}
