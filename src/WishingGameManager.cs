/*
 * Runs the wishing mini-game through a state machine over None, Pause and Run. It exposes the
 * lanterns, their parent and CanvasGroup, the wall colliders and a shared tween slot for those
 * states. Init must run before ChangeState, OnUpdate or CurrentState, since it creates the machine
 * and registers the states; Run receives OnLanternClick as its click handler. AddListener sends
 * Start and Continue to Run, Pause to Pause and Exit to None. OnUpdate ticks the machine, so its
 * caller drives it rather than Unity calling Update.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class WishingGameManager : MonoBehaviour
{
    /// <summary>
    /// Ends in a slash so prefab names can be appended directly.
    /// </summary>
    public static readonly string LanternPath = "Prefabs/WishingPrefabs/";
    private List<WishingLanternBase> m_LanternList = new List<WishingLanternBase>();
    private DateTime m_GameTime;
    [SerializeField]
    private BoxCollider2D[] m_Walls;
    [SerializeField]
    private RectTransform m_LanternParent;
    [SerializeField]
    private CanvasGroup m_ParentCanvasGroup;
    [SerializeField]
    private Text m_CountDownLabel;
    [SerializeField]
    private int m_GameTimeMinutes;
    private Tween m_Tweener;
    [SerializeField]
    private Button m_StartButton;
    [SerializeField]
    private Button m_PauseButton;
    [SerializeField]
    private Button m_ContinueButton;
    [SerializeField]
    private Button m_ExitButton;

    private StateMachine<WishingGameState, WishingGameManager> m_StateMachine;


    public List<WishingLanternBase> LanternList { get { return m_LanternList; } }
    public CanvasGroup LanternCanvasGroup { get { return m_ParentCanvasGroup; } }
    public RectTransform LanternParent { get { return m_LanternParent; } }
    /// <summary>
    /// Settable so the states can store and replace the running tween here.
    /// </summary>
    public Tween Tweener
    {
        get
        {
            return m_Tweener;
        }
        set
        {
            m_Tweener = value;
        }
    }
    public BoxCollider2D[] Walls
    {
        get
        {
            return m_Walls;
        }
    }
    public WishingGameState CurrentState
    {
        get { return m_StateMachine.CurrentStateID; }
    }

    public void Init()
    {
        InitState();
    }

    private void InitState()
    {
        if (m_StateMachine == null)
        {
            // The machine is created only once, but the states are added on every call.
            m_StateMachine = new StateMachine<WishingGameState, WishingGameManager>(this, true);
        }
        m_StateMachine.AddState(WishingGameState.None, new WishingNoneState(m_StateMachine));
        m_StateMachine.AddState(WishingGameState.Pause, new WishingPauseState(m_StateMachine));
        m_StateMachine.AddState(WishingGameState.Run, new WishingRunState(m_StateMachine, OnLanternClick));

    }

    public void AddListener()
    {
        m_StartButton.AddListener(() => { ChangeState(WishingGameState.Run); });
        m_PauseButton.AddListener(() => { ChangeState(WishingGameState.Pause); });
        m_ContinueButton.AddListener(() => { ChangeState(WishingGameState.Run); });
        m_ExitButton.AddListener(() => { ChangeState(WishingGameState.None); });
    }

    private void RefreshTimeLabel()
    {
        // Only the minute and second fields are shown, so a time of 1:02:05 reads "02:05".
        m_CountDownLabel.text = m_GameTime.ToString("mm:ss");
    }

    public void OnUpdate()
    {
        m_StateMachine.Update();
    }

    public void ChangeState(WishingGameState gameState)
    {
        m_StateMachine.ChangeState(gameState);
    }

    public void OnLanternClick(WishingLanternBase lantern)
    {

    }
}
