/*
 * Base MonoBehaviour for a DragonBones role driven by a state machine over Idle, Show and Click.
 * Start calls Init, which first creates the event map and hooks the armature's COMPLETE event and
 * the button, then builds the states and enters Idle. That order matters because state
 * constructors register completion callbacks in the map. When an animation ends, OnComplete maps
 * its name back to a state and runs that state's callback.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DragonBones;

public class RoleController : MonoBehaviour
{
    [SerializeField]
    protected Button m_RoleButton;
    [SerializeField]
    protected UnityArmatureComponent m_DragonBone;
    private void Start()
    {
        Init();
    }

    protected StateMachine<RoleState, RoleController> m_StateMachine;
    public UnityArmatureComponent DragonBone
    {
        get { return m_DragonBone; }
    }

    public StateMachine<RoleState, RoleController> StateMachine
    {
        get { return m_StateMachine; }
    }

    /// <summary>
    /// One completion callback per state; AddAnimationEvent fills it and OnComplete reads it.
    /// </summary>
    protected Dictionary<RoleState, UnityAction> m_AnimationEventMap;
    public float RoleHeight;

    protected virtual void Init()
    {
        AddListener();
        InitState();
    }


    protected virtual void AddListener()
    {
        if (m_AnimationEventMap == null)
        {
            m_AnimationEventMap = new Dictionary<RoleState, UnityAction>();
        }
        DragonBone.AddEventListener(EventObject.COMPLETE, OnComplete);
        // A click requests Click, which ChangeState turns into Idle if the armature lacks that
        // animation.
        m_RoleButton.AddListener(() => { ChangeState(RoleState.Click); });
    }
    protected virtual void InitState()
    {
        if (m_StateMachine == null)
        {
            m_StateMachine = new StateMachine<RoleState, RoleController>(this, true);
        }
        m_StateMachine.AddState(RoleState.Idle, new RoleIdleState(m_StateMachine));
        m_StateMachine.AddState(RoleState.Show, new RoleShowState(m_StateMachine));
        m_StateMachine.AddState(RoleState.Click, new RoleClickState(m_StateMachine));
        ChangeState(RoleState.Idle);
    }
    /// <summary>
    /// Falls back to Idle when HasAnimation finds no animation for the requested state.
    /// </summary>
    public virtual void ChangeState(RoleState state)
    {
        if (HasAnimation(state))
        {
            m_StateMachine.ChangeState(state);
        }
        else
        {
            m_StateMachine.ChangeState(RoleState.Idle);
        }
    }

    public virtual void SetLayer(int layer) { }


    public virtual void AddAnimationEvent(RoleState eventName, UnityAction callback)
    {
        // A duplicate registration is ignored, not replaced.
        if (!m_AnimationEventMap.ContainsKey(eventName))
        {
            m_AnimationEventMap.Add(eventName, callback);
        }
    }

    public virtual bool RemoveAnimationEvent(RoleState eventName)
    {
        // Returns false when nothing was registered for the state.
        if (!m_AnimationEventMap.ContainsKey(eventName))
        {
            return false;
        }
        return m_AnimationEventMap.Remove(eventName);
    }

    protected virtual void OnComplete(string type, EventObject obj)
    {
        // Names outside the table map to Idle, so their completion runs the Idle callback if one
        // exists.
        RoleState state = GetAnimationState(obj.animationState._animationData.name);
        Debug.Log(string.Format("Animation Complete -> {0}", state));
        if (m_AnimationEventMap.ContainsKey(state))
        {
            m_AnimationEventMap[state]?.Invoke();
        }
    }




    /// <summary>
    /// Maps each state to its armature animation name, the inverse of GetAnimationState.
    /// </summary>
    public string GetAnimationName(RoleState state)
    {
        string aniName = "";
        switch (state)
        {
            case RoleState.Show:
                aniName = "chuchang";
                break;
            case RoleState.Idle:
                aniName = "daiji";
                break;
            case RoleState.Click:
                aniName = "xuanzhong";
                break;
        }
        return aniName;
    }

    public RoleState GetAnimationState(string name)
    {
        RoleState aniState = RoleState.Idle;
        switch (name)
        {
            case "chuchang":
                aniState = RoleState.Show;
                break;
            case "daiji":
                aniState = RoleState.Idle;
                break;
            case "xuanzhong":
                aniState = RoleState.Click;
                break;

        }
        return aniState;
    }

    public bool HasAnimation(RoleState state)
    {
        return DragonBone.animation.HasAnimation(GetAnimationName(state));
    }
}
