/*
 * Drives the main screen. OnInit caches the player data, spawns the current outfit's role and the
 * current house background from the object pool, and subscribes to house selection. AddListener
 * wires the view's buttons and toggles and the day, month, year and clothing events. BackToggle is
 * the one switch that slides the top, bottom and left bars in or out. Each day event advances the
 * date, refreshes the labels, plays a money effect when the total grew since the day before, and
 * re-checks work conditions. MainPanelView holds the serialized scene references the panel reads;
 * the panel also replaces its role reference at runtime.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 主界面
/// </summary>
public class MainPanel : UIPanel
{
    public static MainPanel Instance;

    [SerializeField]
    private MainPanelView m_View;

    public bool Spread
    {
        get { return m_View.BackToggle.isOn; }
        set { m_View.BackToggle.isOn = value; }
    }

    public RoleController RoleController => m_View.RoleController;

    private ParticleSystem moneyEff;

    private GameObject HouseObj;

    Image BackjGroundImg;
    protected override void OnInit()
    {
        Instance = this;
        PD = DataManager.GetSingleton().PlayerData;
        // Seeding lastMoney here means the first day change plays the money animation only if
        // money rose after the panel was initialised.
        lastMoney = PD.MyAllMoney;
        BackjGroundImg = Misc.findChild(this.transform, "BackGround").GetComponent<Image>();       
        ShowRole(PD.CurrentClothesID);
        garlelixData();
        moneyEff = Misc.findChild(this.transform, "qianguang").GetComponent<ParticleSystem>();
        rc = Misc.findChild(this.transform, "LeftBar").GetComponent<RectTransform>();
        // This is the left bar's target y when spread: its starting y shifted down by half the
        // unsafe-area height. With a starting y of -200 and an unsafe height of 88, the bar tweens
        // to -244.
        moveY = rc.anchoredPosition.y - CanvasManager.GetSingleton().GetUnsafeAreaHeight() / 2f;
        SetMianPanelBackGround(PD.CurrentHouseID);
        // Selecting a house swaps the background prefab through the same method used at init,
        // releasing the old one first.
        EventCenterManager.GetSingleton().AddListener<int>(EventType.HouseSelect, SetMianPanelBackGround);
    }

    private void garlelixData()
    {
        PD.AddRedFace("120101");
        PD.AddRedFace("120102");
        PD.AddRedFace("120103");
        PD.AddRedFace("120104");
        PD.SetGift();
    }

    public void PlayMoneyEffect()
    {
        moneyEff.Play();
    }

    protected override void OnOpen()
    {
        // Snaps the bars to their hidden positions with zero duration, so the spread animation
        // below always starts from off-screen.
        ShrinkPage(0);

        init();

        // A Toggle raises onValueChanged only when isOn actually changes. Forcing false and then
        // true makes the listener run SpreadPage on every open, even when the toggle was already
        // on.
        m_View.BackToggle.isOn = false;
        m_View.BackToggle.isOn = true;

        m_View.RoleController.ChangeState(RoleState.Show);

        AudioManager.GetSingleton().PlayBackMainAudio(AudioName.主界面);
        ConstValue.CanOpenButtonSound = true;
    }

    protected override void AddListener()
    {
        m_View.AccountBookButton.AddListener(() =>
        {
            SingletonBase<UIManager>.Instance.OpenPanel<AccountBookPanel>();
        });

        m_View.BackToggle.onValueChanged.AddListener((bool isOn) =>
        {
            if (isOn)
            {
                SpreadPage();
            }
            else
            {
                ShrinkPage();
            }
        });

        // Left

        m_View.FlyBookButton.AddListener(() =>
            {
                SingletonBase<UIManager>.Instance.OpenPanel<LetterPanel>();
            });

        // Bottom

        m_View.TreasureBoxToggle.AddListener(delegate(bool isOn)
            {
                // Toggles also fire when switched off, so returning on false makes the tip appear
                // only on selection.
                if (!isOn) return;
                UITip.Tip("正在玩命研发中...");
            });
        m_View.WorkToggle.AddListener(delegate (bool isOn)
        {
            if (!isOn) return;

                // Opens the transition, with the 9 passed through as given, and a delegate that
                // plays the work audio and opens WorkPage. OpenDoorCallback, run from
                // TransitionPage.OpenDoorEvent, spreads WorkPage's bars. The main panel is closed
                // right after the transition is requested.
                SingletonBase<UIManager>.Instance.OpenPanel<TransitionPage>(9, () =>
                {
                    Utils. PlayMainAudio(this, AudioName.工作界面);

                    SingletonBase<UIManager>.Instance.OpenPanel<WorkPage>();

                }).OpenDoorCallback = delegate (TransitionPage transitionPage)
                {
                    SingletonBase<UIManager>.Instance.GetScript<WorkPage>().SpreadPage();
                };
                SingletonBase<UIManager>.Instance.ClosePanel(GetType());

        });
        m_View.BeautyToggle.AddListener(delegate (bool isOn)
        {
            if (!isOn) return;
            UITip.Tip("正在玩命研发中...");
        });
        m_View.CostumeToggle.AddListener(delegate (bool isOn)
        {
            if (!isOn) return;
            UITip.Tip("正在玩命研发中...");
        });
        m_View.FoodToggle.AddListener(delegate (bool isOn)
        {
            if (!isOn) return;
            UITip.Tip("正在玩命研发中...");
        });
        m_View.VillaToggle.AddListener(delegate (bool isOn)
        {
            if (!isOn) return;
            UITip.Tip("正在玩命研发中...");
        });

        // Top
        m_View.AddHealthButton.onClick.AddListener(delegate()
        {
            UITip.Tip("正在玩命研发中...");
        });
        m_View.AddMoodButton.onClick.AddListener(delegate ()
        {
            UITip.Tip("正在玩命研发中...");
        });
        m_View.AddMoneyButton.onClick.AddListener(delegate ()
        {
            UITip.Tip("正在玩命研发中...");
        });

        // Calendar events drive the daily label refresh and the monthly money and work update.
        EventCenterManager.GetSingleton().AddListener(EventType.DayChange, UIforDayChange);
        EventCenterManager.GetSingleton().AddListener(EventType.MonChange, UIforMonChange);
        EventCenterManager.GetSingleton().AddListener(EventType.YearChange, UIforYearChange);

        // Changing clothes respawns the role and the head icon through ShowRole.
        EventCenterManager.GetSingleton().AddListener<int>(EventType.ChangeCloth, ShowRole);
    }
    //加载界面
    public void init()
    {
        // Runs on every open, so the labels pick up player data that changed while the panel was
        // closed. Earnings are shown per month.
        m_View.MoneyLabel.text = Utils.CoinToUnitCoin(PD.MyAllMoney);
        m_View.TimeLabel.text = PD.GetDataTime();
        m_View.EarningLabel.text = Utils.CoinToUnitCoin(PD.ZhuanQuMoney) + "/月";
        m_View.NameLabel.text = MonoSingleton<DataManager>.GetSingleton().PlayerData.PlayerName;
    }
    int lastMoney;
    PlayerData PD;

    private RectTransform rc;
    float moveY;
    /// <summary>
    /// 每天调用
    /// </summary>
    private void UIforDayChange()
    {
        PD.AddDateTim();
        m_View.TimeLabel.text = PD.GetDataTime();
        
        m_View.EgeLabel.text = string.Format("{0}岁", PD.GetYear());
        m_View.EgeFill.fillAmount = PD.GetYearFloat();

        // For example, lastMoney 100 and MyAllMoney 150 plays the label punch and the particle
        // effect, while an equal or smaller total only updates the text.
        if (lastMoney < PD.MyAllMoney)
        {
            // The label moves under MoneyTweenParent and becomes the last sibling so it draws
            // above its neighbours while punching. onComplete puts it back under MoneyParent.
            m_View.MoneyLabel.transform.parent = m_View.MoneyTweenParent;
            m_View.MoneyLabel.transform.SetAsLastSibling();
            PlayMoneyEffect();
            m_View.MoneyLabel.transform.DOPunchScale(Vector3.one * 1.3f, 0.5f).onComplete = () =>
            {
                m_View.MoneyLabel.transform.parent = m_View.MoneyParent;
            };
        }
        m_View.MoneyLabel.text = Utils.CoinToUnitCoin(PD.MyAllMoney);
        // Updated after the comparison, so the next day's check measures only the change since
        // today.
        lastMoney = PD.MyAllMoney;
        m_View.EarningLabel.text = Utils.CoinToUnitCoin(PD.ZhuanQuMoney) + "/月";

        ConductWorkConditionCheck();
    }

    private void ConductWorkConditionCheck()
    {
        // Only a nonzero CurrentWorkID is looked up in Work.Instance. Each ID in CurrentByWorkID
        // is also checked, passing the ID along with its WorkTermOther.
        if (PD.CurrentWorkID != 0)
        {
            SingletonBase<TaskManager>.Instance.BackGroundWorkCondition(Work.Instance[PD.CurrentWorkID].WorkTermOther);
        }

        if (PD.CurrentByWorkID.Count > 0)
        {
            for (int i = 0; i < PD.CurrentByWorkID.Count; i++)
            {
                SingletonBase<TaskManager>.Instance.BackGroundByWorkCondition(Work.Instance[PD.CurrentByWorkID[i]].WorkTermOther, PD.CurrentByWorkID[i]);
            }
        } 
    }

    /// <summary>
    /// 每月调用
    /// </summary>
    private void UIforMonChange()
    {
        // Money and work data change here without touching any label; the money label and its
        // effect update on the next day change.
        PD.AddMyAllMoney();
        PD.AddWorkData();
    }
    /// <summary>
    /// 每年调用
    /// </summary>
    private void UIforYearChange()
    {

    }

    public void SpreadPage(float durationTime = .6f)
    {
        // The left bar found as rc always uses a 0.4 second tween, whatever durationTime is. The
        // other bars use durationTime, and the top bar returns to the y stored in its UI_Adapter.
        rc.DOAnchorPosY(moveY, .4f);
        m_View.TopBar.DOAnchorPosY(m_View.TopBar.GetComponent<UI_Adapter>().Y, durationTime);
        m_View.BottomBar.DOAnchorPosY(0, durationTime);
        m_View.LeftBar.DOAnchorPosX(17, durationTime);
    }

    public void ShrinkPage(float durationTime = .6f)
    {
        // Hides each bar by its own size: the top bar moves up by its height, the bottom bar down
        // by its height, and the left bar left by its width plus the 17 margin. A 120-wide left
        // bar ends at x -137.
        m_View.TopBar.DOAnchorPosY(m_View.TopBar.rect.height, durationTime);
        m_View.BottomBar.DOAnchorPosY(-m_View.BottomBar.rect.height, durationTime);
        // Rebuilding the layout first makes rect.width current before it is used as the offset.
        LayoutRebuilder.ForceRebuildLayoutImmediate(m_View.LeftBar);
        m_View.LeftBar.DOAnchorPosX(-m_View.LeftBar.rect.width - 17, durationTime);
    }

    public override void SetLayer(int layer)
    {
        base.SetLayer(layer);
        // The role renders one layer above the panel, matching the layer ShowRole assigns.
        m_View.RoleController?.SetLayer(layer + 1);
    }

    public void SetMianPanelBackGround(int id)
    {
        // The previous house goes back to the pool before the new one is taken, so only one house
        // sits under BackGround.
        if (HouseObj != null)
        MonoSingleton<GameObjectPool>.GetSingleton().Release(HouseObj);

        // ID 0 loads the fixed House0 prefab and resets its transform. Any other ID builds the
        // prefab path from the HouseIcon of its HouseManager row and gets no reset.
        if (id == 0)
        {
            HouseObj = MonoSingleton<GameObjectPool>.GetSingleton().Get("Prefabs/Scenes/House0", m_View.BackGround);
            Utils.Reset(HouseObj.transform);
        }
        else
        {
            HouseObj = MonoSingleton<GameObjectPool>.GetSingleton().Get("Prefabs/Scenes/" + MonoSingleton<HouseManager>.GetSingleton().GetSingleRow(id).HouseIcon, m_View.BackGround);
        }
        
    }

    private void ShowRole(int roleID)
    {
        // The old role is returned to the pool before the new outfit is spawned.
        if (m_View.RoleController != null)
        {
            MonoSingleton<GameObjectPool>.GetSingleton().Release(m_View.RoleController.gameObject);
            m_View.RoleController = null;
        }

        // The second ClothesIcon entry names the role prefab, the head sprite and the WorkPage
        // head alike.
        m_View.RoleController = MonoSingleton<GameObjectPool>.GetSingleton().Get("Prefabs/Roles/" + Clothes.Instance[roleID].ClothesIcon[1], m_View.RoleParent).GetComponent<RoleController>();

        Utils.ResetLocalPosition(m_View.RoleController.transform);

        // Layer + 1 keeps the role above the panel, the same offset SetLayer applies on later
        // layer changes.
        m_View.RoleController.SetLayer(Layer + 1);
        m_View.HeadIcon.sprite = MonoSingleton<AtlasMenager>.GetSingleton().GetSprite(SpriteAtlaType.HeadAtlas, Clothes.Instance[roleID].ClothesIcon[1]);
        m_View.HeadIcon.SetNativeSize();

        SingletonBase<UIManager>.GetSingleton().GetScript<WorkPage>().ChangeMinHeard(Clothes.Instance[roleID].ClothesIcon[1]);
    }
    //关闭Tween
    protected override void CloseTween()
    {
        base.CloseTween();
    }

    void RestoreMoneyLabelParent()
    {
        m_View.MoneyLabel.transform.parent = m_View.MoneyParent;
    }
}


/// <summary>
/// Serialized references for MainPanel, grouped by screen area. MainPanel overwrites RoleController
/// whenever the outfit changes.
/// </summary>
public class MainPanelView : MonoBehaviour
{
    [Header("----------TopBar----------")]
    public RectTransform TopBar;
    public Button AddHealthButton;
    public Button AddMoodButton;
    public Button AddMoneyButton;
    public Button AccountBookButton;
    public Text HealthLabel;
    public Text MoodLabel;
    public Text MoneyLabel;
    public Text NameLabel;
    public Text DateLabel;
    public Text EarningLabel;
    public Text LevelLabel;
    public Image LevelProgress;
    public Text TimeLabel;

    public Text EgeLabel;
    public Image EgeFill;
    public Image HeadIcon;

    public RectTransform MoneyParent;
    public RectTransform MoneyTweenParent;


    [Header("----------CenterBar----------")]
    public Toggle BackToggle;
    public CanvasGroup BackCanvasGroup;

    public RoleController RoleController;
    public RectTransform RoleParent;

    public Transform BackGround;

    [Header("----------LeftBar----------")]
    public RectTransform LeftBar;
    public Button FlyBookButton;
    public Button AchievementButton;

    [Header("----------BottomBar----------")]
    public RectTransform BottomBar;

    public Toggle WorkToggle;
    public Toggle FoodToggle;
    public Toggle BeautyToggle;
    public Toggle CostumeToggle;
    public Toggle VillaToggle;
    public Toggle TreasureBoxToggle;
}
