/*
 * Boots the game: it registers the manager singletons, shows the loading and transition pages,
 * routes new players through name creation before the main panel, and runs the clock that drives
 * game time. Awake does all of this once and keeps the object alive across scene loads, so
 * Instance and the managers parented under it survive the switch to the Main scene. Player data is
 * saved on destroy, on pause, on focus change and on quit.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class Main : MonoBehaviour
{
    private GameObject m_GameRoot;
    [Header("游戏刷新时间间隔")]
    public float refreshTime = 0.2f;

    private Camera m_MainCamera;
    private Camera m_UICamera;

    [Header("打开打印工具")]
    public bool isOpenDebug = false;

    public static Main Instance { get; set; }

    public GameObject GameRoot { get => m_GameRoot; }
    public Camera MainCamera { get => m_MainCamera; }
    public Camera UICamera { get => m_UICamera; }

    public void Awake()
    {
        Init();
    }

    private void Init()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        OpenDebugTool();
        Application.runInBackground = true;

        InitManager();

        if (m_GameRoot == null)
        {
            // The scene must contain an object named GameRoot, or this line throws.
            m_GameRoot = GameObject.Find("GameRoot").gameObject;
        }

        SingletonBase<UIManager>.Instance.Init(m_GameRoot);
        SingletonBase<UIManager>.Instance.EnableClock = true;
        // Once loading finishes, the transition page opens. Its completion callback sends a player
        // without a name to CreateNamePanel and starts loading the Main scene, while its door
        // callback opens MainPanel.
        SingletonBase<UIManager>.Instance.OpenPanel<LoadingPage>((ushort)UIPanelType.LoadingPage, null).LoadCallback = delegate (LoadingPage page)
        {
            SingletonBase<UIManager>.Instance.OpenPanel<TransitionPage>((ushort)UIPanelType.TransitionPage, delegate ()
            {
                // The name check is split across both callbacks so the guide check runs on either
                // path: after naming for a new player, or when the transition finishes for a
                // returning one.
                if (string.IsNullOrWhiteSpace(MonoSingleton<DataManager>.GetSingleton().PlayerData.PlayerName))
                {
                    SingletonBase<UIManager>.Instance.OpenPanel<CreateNamePanel>((ushort)UIPanelType.CreateNamePanel, null).onClose = delegate
                        {
                            SingletonBase<UIManager>.Instance.GetScript<MainPanel>().Spread = true;
                            SingletonBase<UIManager>.Instance.GetScript<MainPanel>().RoleController?.ChangeState(RoleState.Show);
                            SingletonBase<GuideManager>.Instance.CheckMainUIPanelGuide();
                        };
                }
                UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Main");

            }).OpenDoorCallback = delegate (TransitionPage transitionPage)
            {
                if (!string.IsNullOrWhiteSpace(MonoSingleton<DataManager>.GetSingleton().PlayerData.PlayerName))
                {
                    SingletonBase<UIManager>.Instance.GetScript<MainPanel>().Spread = true;
                    SingletonBase<UIManager>.Instance.GetScript<MainPanel>().RoleController?.ChangeState(RoleState.Show);
                    transitionPage.FinishCallback2 = SingletonBase<GuideManager>.Instance.CheckMainUIPanelGuide;
                }
                SingletonBase<UIManager>.Instance.OpenPanel<MainPanel>((ushort)UIPanelType.MainPanel, null);
            };

            // LoadingPage is closed only after both transition callbacks are attached.
            SingletonBase<UIManager>.Instance.ClosePanel<LoadingPage>(null);
        };

    }

    private void OpenDebugTool()
    {
        if (isOpenDebug)
        {
            Utils.OpenHiDebug();
        }
    }

    private void InitManager()
    {
        // DataManager has to exist before the PlayerData reads further down.
        MonoSingleton<DataManager>.CreateInstance(this.transform);
        MonoSingleton<AudioManager>.CreateInstance(this.transform);
        MonoSingleton<EffectManager>.CreateInstance(this.transform);
        MonoSingleton<GameObjectPool>.CreateInstance(this.transform);
        MonoSingleton<ResourcesManager>.CreateInstance(this.transform);
        MonoSingleton<TimeCenterManager>.CreateInstance(this.transform);
        MonoSingleton<EventCenterManager>.CreateInstance(this.transform);
        MonoSingleton<AtlasMenager>.CreateInstance(this.transform);
        MonoSingleton<VELBEVEX.TimeManager>.CreateInstance(this.transform);
        MonoSingleton<NameManager>.CreateInstance(this.transform);
        MonoSingleton<HouseManager>.CreateInstance(this.transform);
        MonoSingleton<FoodManager>.CreateInstance(this.transform);
        MonoSingleton<CanvasManager>.CreateInstance(this.transform);
        SingletonBase<RedDotManager>.Instance.Initilize();

        // When either stored time value is still zero, SetDateTim is called before the buildings
        // are set up.
        if (MonoSingleton<DataManager>.GetSingleton().PlayerData.MyTimeLong == 0 || MonoSingleton<DataManager>.GetSingleton().PlayerData.MyFirstTimeData == 0)
        {
            MonoSingleton<DataManager>.GetSingleton().PlayerData.SetDateTim();
        }
        MonoSingleton<DataManager>.GetSingleton().PlayerData.CreatBuildInit();


        //Singleton单例初始化
        SingletonBaseInit<GameEventManager>();
        SingletonBaseInit<DialogueModelManager>();
        SingletonBaseInit<DialogueViewManager>();
        SingletonBaseInit<GuideManager>();

        // The clock starts only after the managers and singletons above are initialized.
        StartCoroutine(DayTimeDo());
    }

    private void SingletonBaseInit<T>() where T : SingletonBase<T>, new()
    {
        SingletonBase<T>.Instance.Init();
    }

    private IEnumerator DayTimeDo()
    {
        // Each tick of refreshTime (at the default 0.2 seconds, five per second) broadcasts one
        // DayChange. MonChange and YearChange follow on the same tick when IsDayOne or IsMonOne
        // hold, and both are checked after DayChange is broadcast. Ticks while StopGameBool is set
        // still wait but broadcast nothing, and the loop ends for good once IsDie is true.
        while (!MonoSingleton<DataManager>.GetSingleton().PlayerData.IsDie) 
        {
            yield return new WaitForSeconds(refreshTime);
            if (!ConstValue.StopGameBool) 
            {
                MonoSingleton<EventCenterManager>.GetSingleton().BroadCastEvent(EventType.DayChange);
                if (MonoSingleton<DataManager>.GetSingleton().PlayerData.IsDayOne()) //月
                {
                    MonoSingleton<EventCenterManager>.GetSingleton().BroadCastEvent(EventType.MonChange);
                }

                if (MonoSingleton<DataManager>.GetSingleton().PlayerData.IsMonOne()) //年
                {
                    MonoSingleton<EventCenterManager>.GetSingleton().BroadCastEvent(EventType.YearChange);
                }    
            }
        }
    }

    private void OnDestroy()
    {
        MonoSingleton<DataManager>.GetSingleton().SaveData();
    }

    private void OnApplicationPause(bool pause)
    {
        // Data is saved whatever the pause or focus flag is, so both entering and leaving that
        // state write data.
        MonoSingleton<DataManager>.GetSingleton().SaveData();
    }

    private void OnApplicationFocus(bool focus)
    {
        MonoSingleton<DataManager>.GetSingleton().SaveData();
    }

    private void OnApplicationQuit()
    {
        MonoSingleton<DataManager>.GetSingleton().SaveData();
    }
}
