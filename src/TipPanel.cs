/*
 * Asks the player to confirm a work choice, after the caller passes the WorkRow through
 * SetCurrentWR. Confirming makes that row the current work, refreshes ErrandPanel, and closes both
 * WorkConditionPanel and this tip. Cancelling only closes the tip, and both buttons play the click
 * sound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class TipPanel : UIPanel
{
    protected override void AddListener()
    {
        SureBT.onClick.AddListener(SureEvent);
        NoSureBT.onClick.AddListener(NoSureEvent);
    }

    WorkRow CurrrentWR;
    public void SetCurrentWR(WorkRow WR)
    {
        CurrrentWR = WR;
    }

    private void SureEvent()
    {
        // The work is stored before RefreshUi runs, so ErrandPanel shows the new choice.
        MonoSingleton<DataManager>.GetSingleton().PlayerData.SetCurrentWork(CurrrentWR);
        SingletonBase<UIManager>.GetSingleton().GetScript<ErrandPanel>().RefreshUi();
        SingletonBase<UIManager>.GetSingleton().ClosePanel<WorkConditionPanel>();
        SingletonBase<UIManager>.GetSingleton().ClosePanel(GetType());
        Utils.PlayAudio(this, AudioName.点击音效);
    }
    private void NoSureEvent()
    {
        SingletonBase<UIManager>.GetSingleton().ClosePanel(GetType());
        Utils.PlayAudio(this, AudioName.点击音效);
    }


    [SerializeField]
    protected Button SureBT;
    [SerializeField]
    protected Button NoSureBT;

}
