/*
 * One row of the prop list. BindingItem fills the texts from a table row; the first time only, it
 * also caches PlayerData and the progress children and wires the buttons, so pooled rebinding adds
 * no duplicate listeners. TreasureBoxPanel.ItemRefreshUi drives OpenBT and CloseBT. The trigger
 * and get buttons change the selection in PlayerData and ask the panel to refresh. While the
 * progress group is active, Update eases the fill toward the elapsed share of the plan.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TreasureBoxPropItem : UIItem
{
    [SerializeField]
    protected Image Icon;
    [SerializeField]
    protected Text NameLabelLabel;
    [SerializeField]
    protected Text Content;
    [SerializeField]
    protected GameObject SalaryGroup;
    /// <summary>
    /// Indexed by the integer value of ItemBTType, so the array order must match the enum order.
    /// </summary>
    [SerializeField]
    protected GameObject[] BTs;
    [SerializeField]
    protected GameObject ProgressGroup;

    bool IsFirst = true;

    BaiBaoPropRow CurrentBBP;
    PlayerData PD;
    Image       Fill;
    Text InfoLabel;
    /// <summary>
    /// 绑定数据
    /// </summary>
    /// <param name="baiBaoPropRow"></param>
    public void BindingItem(BaiBaoPropRow baiBaoPropRow)
    {
        CurrentBBP = baiBaoPropRow;
        NameLabelLabel.text = CurrentBBP.PropName;
        Content.text= CurrentBBP.PropMessage;
        // Cost per month, followed by the duration formatted by Utils.MonthToYear.
        SalaryGroup.transform.Find("SalaryLabel").GetComponent<Text>().text = Utils.CoinToUnitCoin(CurrentBBP.PropExpend) + "/月" + Utils.MonthToYear(CurrentBBP.PropMon);

        // Fill, InfoLabel and PD are only set here, so OpenBT and Update need BindingItem to have
        // run first.
        if (IsFirst)
        {
            PD = DataManager.Instance.PlayerData;
            Fill = ProgressGroup.transform.Find("Fill").GetComponent<Image>();
            InfoLabel = ProgressGroup.transform.Find("InfoLabel").GetComponent<Text>();
            BTs[(int)ItemBTType.TriggerButton].GetComponent<Button>().onClick.AddListener(TriggerBT);
            BTs[(int)ItemBTType.GetButton].GetComponent<Button>().onClick.AddListener(GetBT);
            IsFirst = false;
        }
    }
    /// <summary>
    /// 开启按钮
    /// </summary>
    /// <param name="BTT">按钮的类型</param>
    public void OpenBT(ItemBTType BTT)
    {
        SalaryGroup.SetActive(true);
        ProgressGroup.SetActive(false);
        Debug.Log(BTT.ToString());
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
            // Inside the loop, but the outcome is the same on each pass: UnFinishedFlag swaps the
            // salary for the progress group and resets the fill to empty so Update animates up
            // from 0.
            if(BTT == ItemBTType.UnFinishedFlag)
            {
                SalaryGroup.SetActive(false);
                ProgressGroup.SetActive(true);
                Fill.fillAmount = 0f;
            }
        }
    }
    /// <summary>
    /// 关闭所有按钮
    /// </summary>
    public void CloseBT()
    {
        for(int i = 0; i < BTs.Length; i++)
        {
            BTs[i].SetActive(false);
            SalaryGroup.SetActive(true);
            ProgressGroup.SetActive(false);
        }
    }

    /// <summary>
    /// 触发按钮方法
    /// </summary>
    void TriggerBT()
    {
        // Both buttons change PlayerData and then refresh the whole prop list, so every row's
        // buttons are recomputed.
        PD.SetCurrentSelectItem(CurrentBBP);
        UIManager.Instance.GetScript<TreasureBoxPanel>().ItemRefreshUi();
    }
    /// <summary>
    /// 领取按钮方法
    /// </summary>
    void GetBT()
    {
        PD.ClearSelectItem(CurrentBBP);
        UIManager.Instance.GetScript<TreasureBoxPanel>().ItemRefreshUi();
    }

    private void Update()
    {
        if (ProgressGroup.activeInHierarchy)
        {
            // For example, 3 days left of 10 gives a target fill of 0.7. The Lerp eases toward that
            // target at a rate set by the frame time.
            float daysLeft = PD.ItemSubtractDay(PD.MyTimeLong,PD.DicItemPlan[CurrentBBP.Index.ToString()][1]);
            float totalDays = PD.ItemSubtractDay(PD.DicItemPlan[CurrentBBP.Index.ToString()][0], PD.DicItemPlan[CurrentBBP.Index.ToString()][1]);
            Fill.fillAmount = Mathf.Lerp(Fill.fillAmount, 1 - (daysLeft / totalDays), Time.deltaTime);
            // The cast drops the fraction, so 2.7 days left shows as 2.
            InfoLabel.text = "剩余：" + ((int)daysLeft).ToString() + "天";
        }
    }
}
