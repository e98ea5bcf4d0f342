/*
 * Shows one gift. BindingItem fills the name, message and cost text; on the first bind it also
 * caches the player data and progress parts and wires the trigger and get buttons. OpenBT shows
 * only the button matching a GiftBTType and switches to the progress group for UnFinishedFlag.
 * While that group is shown, Update eases the fill toward the elapsed share of the gift plan.
 * Triggering selects the gift, getting adds it and clears the selection, and both refresh
 * TreasureBoxPanel.
 */
using UnityEngine.UI;
using UnityEngine;

public class TreasureBoxGiftItem : UIItem
{
    /// <summary>
    /// Guards the one-time setup, so rebinding the item to another gift adds no second set of
    /// button listeners.
    /// </summary>
    private bool IsFirst = true;

    [SerializeField]
    protected Image Icon;
    [SerializeField]
    protected Text NameLabelLabel;
    [SerializeField]
    protected Text Content;

    [SerializeField]
    protected GameObject SalaryGroup;

    [SerializeField]
    protected GameObject[] BTs;

    [SerializeField]
    protected GameObject ProgressGroup;

    GiftRow CurrentGR;
    PlayerData PD;

    Image Fill;

    Text InfoLabel;

    public void BindingItem(GiftRow giftRow)
    {
        CurrentGR = giftRow;

        NameLabelLabel.text = CurrentGR.GiftName;
        Content.text = CurrentGR.GiftMessage;
        // The cost reads as the monthly GiftExpend in unit coins, followed by GiftMon converted by
        // MonthToYear.
        SalaryGroup.transform.Find("SalaryLabel").GetComponent<Text>().text = Utils.CoinToUnitCoin(CurrentGR.GiftExpend) + "/月" + Utils.MonthToYear(CurrentGR.GiftMon);

        if (IsFirst)
        {
            PD = MonoSingleton<DataManager>.GetSingleton().PlayerData;

            Fill = ProgressGroup.transform.Find("Fill").GetComponent<Image>();
            InfoLabel = ProgressGroup.transform.Find("InfoLabel").GetComponent<Text>();

            BTs[(int)GiftBTType.TriggerButton].GetComponent<Button>().onClick.AddListener(TriggerBT);
            BTs[(int)GiftBTType.GetButton].GetComponent<Button>().onClick.AddListener(GetBT);

            IsFirst = false;
        }
    }
    public void OpenBT(GiftBTType BTT)
    {
        SalaryGroup.SetActive(true);
        ProgressGroup.SetActive(false);

        Debug.Log(BTT.ToString());

        
        // BTs is indexed by the GiftBTType value, so its order must follow the enum.
        for (int i = 0; i < BTs.Length; i++)
        {
            if (i == (int)BTT)
            {
                BTs[i].SetActive(true);
            }
            else
            {
                BTs[i].SetActive(false);
            }

            

            // UnFinishedFlag swaps the salary for the progress group and resets the fill to empty.
            if (BTT == GiftBTType.UnFinishedFlag)
            {
                SalaryGroup.SetActive(false);
                ProgressGroup.SetActive(true);

                Fill.fillAmount = 0;
            }
        }
    }
    public void CloseBT()
    {
        for (int i = 0; i < BTs.Length; i++)
        {
            BTs[i].SetActive(false);
            SalaryGroup.SetActive(true);
            ProgressGroup.SetActive(false);
        }
    }

    void TriggerBT()
    {
        PD.SetCurrentSelectGift(CurrentGR);
        SingletonBase<UIManager>.GetSingleton().GetScript<TreasureBoxPanel>().GiftRefreshUi();
    }

    void GetBT()
    {
        PD.AddGift(CurrentGR.Index.ToString());
        PD.ClearSelectGift();
        SingletonBase<UIManager>.GetSingleton().GetScript<TreasureBoxPanel>().GiftRefreshUi();
    }

    private void Update()
    {
        if(ProgressGroup.activeInHierarchy)
        {
            // Remaining days run from MyTimeLong to the plan's 结束 entry, and the total runs from
            // 开始 to 结束. With 30 days in total and 12 remaining, the target fill is 0.6, and
            // lerping by deltaTime eases toward it each frame.
            float shengYu = PD.ItemSubtractDay(PD.MyTimeLong, PD.DicGiftPlan[CurrentGR.Index.ToString()][(int)specialItemType.结束]);

            float all = PD.ItemSubtractDay(PD.DicGiftPlan[CurrentGR.Index.ToString()][(int)specialItemType.开始], PD.DicGiftPlan[CurrentGR.Index.ToString()][(int)specialItemType.结束]);

            Fill.fillAmount = Mathf.Lerp(Fill.fillAmount, 1 - shengYu / all, Time.deltaTime);

            // The remaining days are truncated, so 12.7 shows as 12.
            InfoLabel.text = "剩余：" + ((int)shengYu).ToString() + "天";
        }
    }
}
