/*
 * Shows the player's money and game date and refreshes them on each day change event, playing a
 * money effect and a scale punch when the money has grown since the last shown value. The label is
 * moved under a separate parent during the punch and returned when it ends. Its three add buttons
 * only show a tip.
 */
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CommonTopBar : MonoBehaviour
{
    [SerializeField]
    protected Text MoneyLabel;

    [SerializeField]
    protected Text TimeLabel;


    [SerializeField]
    private RectTransform m_MoneyParent;

    [SerializeField]
    private RectTransform m_MoneyTweenParent;

    public Button AddHealthButton;

    public Button AddMoodButton;

    public Button AddMoneyButton;


    //上次显示的钱
    private int m_LastMoney;

    private PlayerData PD; 
    private bool IsFirst = true;
    private void Awake()
    {
        if (IsFirst)
        {
            PD = MonoSingleton<DataManager>.GetSingleton().PlayerData;
            // Month and year events are subscribed as well, though their handlers do nothing.
            MonoSingleton<EventCenterManager>.GetSingleton().AddListener(EventType.DayChange, UIforDayChange);
            MonoSingleton<EventCenterManager>.GetSingleton().AddListener(EventType.MonChange, UIforMonChange);
            MonoSingleton<EventCenterManager>.GetSingleton().AddListener(EventType.YearChange, UIforYearChange);
            MoneyLabel.text = Utils.CoinToUnitCoin(PD.MyAllMoney);
            m_LastMoney = PD.MyAllMoney;
            TimeLabel.text = PD.GetDataTime();
            IsFirst = false;
        }

        AddHealthButton.onClick.AddListener(() => {
            UITip.Tip("正在玩命研发中...");



        });

        AddMoodButton.onClick.AddListener(() => {
            UITip.Tip("正在玩命研发中...");


        });

        AddMoneyButton.onClick.AddListener(() => {
            UITip.Tip("正在玩命研发中...");


        });



    }

    private void RestoreMoneyLabelParent()
    {
        this.MoneyLabel.transform.parent = m_MoneyParent;
    }

    /// <summary>
    /// 回调 每天UI刷新
    /// </summary>
    private void UIforDayChange()
    {
        //当值获取到增加时,发送特效
        //转移到最后显示
        if (m_LastMoney < PD.MyAllMoney)
        {
            //让资金层级改变
            MoneyLabel.transform.parent = m_MoneyTweenParent;
            // Moved under the tween parent and to its end so it draws above its siblings during
            // the punch.
            MoneyLabel.transform.SetAsLastSibling();
            //生成粒子并跟随
            MainPanel.Instance.PlayMoneyEffect();
            //执行文本动画
            MoneyLabel.transform.DOPunchScale(Vector3.one * 1.3f, 0.5f, 2,1).onComplete = () => {
                // Runs when the 0.5 s punch (strength 1.3, vibrato 2, elasticity 1) completes,
                // returning the label to its usual parent.
                this.MoneyLabel.transform.parent = m_MoneyParent;
            };
        }

        
        
        MoneyLabel.text = Utils.CoinToUnitCoin(PD.MyAllMoney);
        // Stored after the check so the next day change compares against the value shown now.
        m_LastMoney = PD.MyAllMoney;
        TimeLabel.text = PD.GetDataTime();
        
        
    }
    /// <summary>
    /// 每月UI刷新  
    /// </summary>
    private void UIforMonChange()
    {
        
    }

    /// <summary>
    /// 每年UI刷新
    /// </summary>
    private void UIforYearChange()
    {
        
    }
}
