/*
 * List entry for one job row. BindingItem fills the entry's labels and icon, remembers its list
 * position, and subscribes to month-change events so the month label stays current; OnDisable
 * unsubscribes. FinishState moves the entry to the top and shows the finished flag, while
 * TriggerState returns it to its remembered position with the button shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class ErrandItem : UIItem
{
    WorkRow CurrrentWR;
    PlayerData PD;

    [SerializeField]
    protected Text TypeLabel;
    [SerializeField]
    protected Text MonthLabel;
    [SerializeField]
    protected Text NameLabel;
    [SerializeField]
    protected Text Content;
    [SerializeField]
    protected Text SalaryLabel;
    [SerializeField]
    protected GameObject FinishFlag;
    [SerializeField]
    protected Button TriggerButton;
    [SerializeField]
    protected Image Icon;
    int SiblingIndex;

    /// <summary>
    /// ErrandPanel takes entries from a pool and rebinds them, so the click listener is attached
    /// only on the first binding.
    /// </summary>
    bool First = true;

    public void BindingItem(WorkRow workRow,int index)
    {
        CurrrentWR = workRow;
        SiblingIndex = index;
        PD = DataManager.GetSingleton().PlayerData;
        // IsByWork 1 selects the first type text; any other value selects the second.
        if (CurrrentWR.IsByWork == 1)
        {
            TypeLabel.text = "主业";
        }
        else
        {
            TypeLabel.text = "副业";
        }
        NameLabel.text = CurrrentWR.WorkName;
        Content.text = CurrrentWR.WorkMessage;
        // This label is overwritten below by MonthToYear, so only that formatted value is shown.
        MonthLabel.text = PD.GetWorkTime(CurrrentWR.Index).ToString()+"月";
        SalaryLabel.text = Utils.CoinToUnitCoin(CurrrentWR.WorkMake) + "/月";
        Icon.sprite = AtlasMenager.GetSingleton().GetSprite(SpriteAtlaType.WorkIconAtlas, workRow.WorkIcon);
        if (First)
        {
            TriggerButton.onClick.AddListener(TriggerBT);
            First = false;
        }
        MonthLabel.text = Utils.MonthToYear(PD.GetWorkTime(CurrrentWR.Index));
        EventCenterManager.GetSingleton().AddListener(EventType.MonChange, ErrandItemMonToUI);
    }

    private void ErrandItemMonToUI()
    {
        MonthLabel.text = Utils.MonthToYear(PD.GetWorkTime(CurrrentWR.Index));
    }

    public void FinishState()
    {
        FinishFlag.SetActive(true);
        TriggerButton.gameObject.SetActive(false);
         transform.SetAsFirstSibling();
    }
    public void TriggerState()
    {
        FinishFlag.SetActive(false);
        TriggerButton.gameObject.SetActive(true);
         // SiblingIndex is the order in which ErrandPanel bound this entry, so this restores the
         // order in which the entries were created.
         transform.SetSiblingIndex(SiblingIndex);
    }

    private void TriggerBT()
    {
        // The panel is opened before BindingUI, which then shows this entry's job in it.
        UIManager.GetSingleton().OpenPanel<WorkConditionPanel>(11);
        UIManager.GetSingleton().GetScript<WorkConditionPanel>().BindingUI(CurrrentWR);
    }

    private void OnDisable()
    {
        EventCenterManager.GetSingleton().RemoveListerner(EventType.MonChange, ErrandItemMonToUI);
    }
}
