/*
 * Persistent bootstrap component: Awake stores itself in the static Instance, survives scene
 * loads, creates the line camera and the AllLineT root, builds the manager singletons, initialises
 * UIManager, opens the two main panels and starts the day loop. DayTimeDo is a coroutine that
 * waits RefreshTime seconds per pass until PlayerData.IsDie is true and broadcasts DayChange, plus
 * MonChange or YearChange when PlayerData.IsDayOne or IsMonOne return true. Update and OnGUI drive
 * the optional FPS display and the NewChat red-dot notify, and every exit, pause and focus hook
 * saves DataManager data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GARLELIX_Main : MonoBehaviour
{
    [HideInInspector]
    public static GARLELIX_Main Instance;

    private GameObject m_GameRoot;
    public GameObject GameRoot
    {
        get { return m_GameRoot; }
    }
    private Camera m_MainCamera;
    public Camera MainCamera
    {
        get { return m_MainCamera; }
    }
    private Camera m_UICamera;
    public Camera UICamera
    {
        get { return m_UICamera; }
    }
    private Camera m_LineCamera;
    public Camera LineCamera
    {
        get { return m_LineCamera; }
    }

    /// <summary>
    /// When true, InitManager creates the Fps singleton, Update calls its idel each frame and OnGUI
    /// calls its show; when false, Fps is never touched.
    /// </summary>
    [Header("打开FPS提示")]
    public bool m_OpenFtp;
    [Header("游戏刷新时间间隔")]
    public float RefreshTime = 0.2f;

    public Transform AllLineT;
    public void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        m_LineCamera = new GameObject("LineCamera").AddComponent<Camera>();
        AllLineT = new GameObject("AllLineT").transform;
        // Runs before UIManager.Init and DayTimeDo, both of which need the managers and PlayerData
        // that InitManager creates.
        InitManager();
        if (m_GameRoot == null)
        {
            // GameObject.Find returns null when no active object is named GameRoot, and the
            // .gameObject access then throws, stopping the rest of Awake.
            m_GameRoot = GameObject.Find("GameRoot").gameObject;
        }
        Application.targetFrameRate = 30;
        Application.runInBackground = true;

        SingletonBase<UIManager>.Instance.Init(m_GameRoot);
        // No loading page here: as it would, start the main audio track and load MainPanel a frame
        // before it opens (its OnOpen drives the role, whose Start must have run). Loaded first, its
        // DayChange listener adds the day before GARLELIX_MainPanel shows the date.
        Utils.PlayMainAudio(this, AudioName.StartLoad);
        SingletonBase<UIManager>.Instance.PreLoad<MainPanel>();
        // GARLELIX_MainPanel opens on the Bottom layer before the day loop starts; MainPanel opens on
        // Middle afterwards.
        SingletonBase<UIManager>.Instance.OpenPanel<GARLELIX_MainPanel>(UILayer.Bottom);
        // The coroutine yields its wait before the first broadcast, so the first DayChange comes
        // at least RefreshTime after Awake.
        StartCoroutine(DayTimeDo());
        Utils.Delay(this, 0, () => SingletonBase<UIManager>.Instance.OpenPanel<MainPanel>(UILayer.Middle));
    }

    private void InitManager()
    {
        if (m_OpenFtp)
        {
            MonoSingleton<Fps>.CreateInstance(transform);
            MonoSingleton<Fps>.GetSingleton().setFontSize(50);
            MonoSingleton<Fps>.GetSingleton().setVisible(true);
        }
        // These log reads of NewSkill entry 10001 run before any manager below is created, so they
        // depend only on the NewSkill table.
        Debug.Log("NewSkill.Instance[10001].Hp==>" + NewSkill.Instance[10001].Hp);
        Debug.Log("NewSkill.Instance[10001].Skill==>" + NewSkill.Instance[10001].Skill);
        Debug.Log("NewSkill.Instance[10001].Skillints[0]==>" + NewSkill.Instance[10001].Skillints[0]);
        Debug.Log("NewSkill.Instance[10001].Skillstrs[0]==>" + NewSkill.Instance[10001].Skillstrs[0]);
        Debug.Log("NewSkill.Instance[10001].Skillstrint[1]==>" + NewSkill.Instance[10001].Skillstrint["1"]);
        Debug.Log("NewSkill.Instance[10001].Skillstrlistint[10]==>" + NewSkill.Instance[10001].Skillstrlistint["10"][0] + "," + NewSkill.Instance[10001].Skillstrlistint["10"][1]);
        Debug.Log("NewSkill.Instance[10001].CostItemInfoData[1]==>" + NewSkill.Instance[10001].CostItemInfoData[1].costID + "," + NewSkill.Instance[10001].CostItemInfoData[1].costCount);
        //初始化各类管理器
        MonoSingleton<DataManager>.CreateInstance(transform);
        // DataManager is created before the red-dot setup and the PlayerData date check below,
        // both of which read from it.
        MonoSingleton<AudioManager>.CreateInstance(transform);

        MonoSingleton<EffectManager>.CreateInstance(transform);
        MonoSingleton<GameObjectPool>.CreateInstance(transform);
        MonoSingleton<ResourcesManager>.CreateInstance(transform);
        MonoSingleton<TimeCenterManager>.CreateInstance(transform);
        MonoSingleton<EventCenterManager>.CreateInstance(transform);
        MonoSingleton<AtlasMenager>.CreateInstance(transform);
        MonoSingleton<CanvasManager>.CreateInstance(transform);

        SingletonBase<RedDotManager>.Instance.Initilize();
        // A zero in either MyTimeLong or MyFirstTimeData, as in fresh data, makes SetDateTim fill
        // the date fields.
        if (MonoSingleton<DataManager>.GetSingleton().PlayerData.MyTimeLong == 0 || MonoSingleton<DataManager>.GetSingleton().PlayerData.MyFirstTimeData == 0)
        {
            MonoSingleton<DataManager>.GetSingleton().PlayerData.SetDateTim();
        }
    }

    IEnumerator DayTimeDo()
    {
        while (!MonoSingleton<DataManager>.GetSingleton().PlayerData.IsDie)
        {
            yield return SingletonBase<WaitForHelper>.GetSingleton().GetWaitForSecond(RefreshTime);
            // While StopGameBool is true the loop still waits each interval but broadcasts
            // nothing, so no days pass.
            if (!ConstValue.StopGameBool)
            {
                MonoSingleton<EventCenterManager>.GetSingleton().BroadCastEvent(EventType.DayChange);
                // Checked after DayChange is broadcast, so IsDayOne sees the date after the
                // DayChange listeners have run.
                if (MonoSingleton<DataManager>.GetSingleton().PlayerData.IsDayOne())
                {
                    MonoSingleton<EventCenterManager>.GetSingleton().BroadCastEvent(EventType.MonChange);
                }
                if (MonoSingleton<DataManager>.GetSingleton().PlayerData.IsMonOne())
                {
                    MonoSingleton<EventCenterManager>.GetSingleton().BroadCastEvent(EventType.YearChange);
                }
            }
        }
    }
    private void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
        if (m_OpenFtp)
        {
            MonoSingleton<Fps>.GetSingleton().idel();
        }
        SingletonBase<RedDotManager>.Instance.NotifyAll(RedDotType.NewChat);
    }

    public void OnGUI()
    {
        if (m_OpenFtp)
        {
            MonoSingleton<Fps>.GetSingleton().show();
        }
    }

    void OnDestroy()
    {
        MonoSingleton<DataManager>.GetSingleton().SaveData();
    }

    /// <summary>
    /// Unity calls this on both pause and resume, and the flag is ignored, so data is saved each
    /// time.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        MonoSingleton<DataManager>.GetSingleton().SaveData();
    }
    /// <summary>
    /// Saves both on losing and on regaining focus, since the focus flag is not checked.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        MonoSingleton<DataManager>.GetSingleton().SaveData();
    }
    void OnApplicationQuit()
    {
        MonoSingleton<DataManager>.GetSingleton().SaveData();
    }
}
