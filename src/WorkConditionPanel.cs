/*
 * Shows the entry conditions for a work row. BindingUI fills the labels, takes one pooled
 * WorkCondtionItem per WorkTermOther entry and calls RefreshUI, which checks each condition
 * through ConditionFunc and hides the join button if any fails. A MonChange event re-runs
 * RefreshUI. Joining closes the panel, updates PlayerData's work state and refreshes ErrandPanel.
 * OnClose returns the condition rows to the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class WorkConditionPanel : UIPanel
{
    [SerializeField]
    private ParticleSystem[] m_EffectList;

    private float m_DurationTime = 0.6f;
    private Tween m_Tween;
    /// <summary>
    /// Keyed by WorkTermOther keys and cleared on each bind; the entries point at pooled objects
    /// that OnClose releases.
    /// </summary>
    Dictionary<int, WorkCondtionItem> workCondtionItems = new Dictionary<int, WorkCondtionItem>();
    WorkRow CurrrentWR;
    PlayerData PD;
    [SerializeField]
    Transform Content;
    [SerializeField]
    Text AliasLabel;
    [SerializeField]
    Text EarningLabel;
    [SerializeField]
    Button JoinButton;

    [SerializeField]
    ScrollRect m_ScrollRect;

    protected override void OnInit()
    {
        base.OnInit();
        PD = DataManager.Instance.PlayerData;
        EventCenterManager.Instance.AddListener(EventType.MonChange, RefreshUI);
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        Vector2 v = m_ScrollRect.content.anchoredPosition;
        v.y = -m_ScrollRect.viewport.rect.height;
        m_ScrollRect.content.anchoredPosition = v;
        if (m_EffectList.Length == 0)
            return;
        for (int i = 0; i < m_EffectList.Length; i++)
        {
            m_EffectList[i].gameObject.SetActive(true);
            m_EffectList[i].Play();
        }
    }

    protected override void AddListener()
    {
        base.AddListener();
        JoinButton.onClick.AddListener(CheckConition);
    }

    protected override void OnClose()
    {
        base.OnClose();
        for (int i = 0; i < Content.childCount; i++)
        {
            // Rows are released on close, and the next BindingUI takes fresh ones.
            GameObjectPool.Instance.Release(Content.GetChild(i).gameObject, null);
        }

        if (m_EffectList.Length == 0)
            return;
        for (int i = 0; i < m_EffectList.Length; i++)
        {
            m_EffectList[i].gameObject.SetActive(false);
        }
    }

    public override void SetLayer(int layer)
    {
        base.SetLayer(layer);
        for (int i = 0; i < m_EffectList.Length; i++)
        {
            if (m_EffectList[i].transform.childCount > 0)
            {
                for (int j = 0; j < m_EffectList[i].transform.childCount; j++)
                {
                    // Unlike the treasure panels, effects here use the panel's own layer.
                    m_EffectList[i].transform.GetChild(j).GetComponent<Renderer>().sortingOrder = layer;
                }
            }
            m_EffectList[i].GetComponent<Renderer>().sortingOrder = layer;
        }
    }

    protected override void OnAndroidReturn()
    {
        base.OnAndroidReturn();
    }
    /// <summary>
    /// 绑定数据
    /// </summary>
    /// <param name="wr"></param>
    public void BindingUI(WorkRow wr)
    {
        workCondtionItems.Clear();
        CurrrentWR = wr;
        AliasLabel.text = CurrrentWR.WorkName;
        EarningLabel.text = CurrrentWR.WorkMake + "/月";

        foreach (var item in CurrrentWR.WorkTermOther)
        {
            GameObject go = GameObjectPool.Instance.Get("Prefabs/UIPrefabs/WorkCondtionItem", Content);
            WorkCondtionItem workCondtionItem = go.GetComponent<WorkCondtionItem>();
            workCondtionItems.Add(item.Key, workCondtionItem);
        }
        RefreshUI();
    }

    public void RefreshUI()
    {
        // The button is shown first and any failing condition hides it; for example, three
        // conditions with the second failing leave it hidden.
        JoinButton.gameObject.SetActive(true);
        // Rows are updated only when the panel's alpha is exactly 1; otherwise only the join
        // button is re-shown and the rows keep their previous state.
        if (CanvasGroup.alpha == 1)
        {
            foreach (var item in CurrrentWR.WorkTermOther)
            {
                var workCondtionItem = workCondtionItems[item.Key];
                var result = ConditionFunc.Invoke(item.Key, item.Value, null);
                workCondtionItem.BindingItem(item.Key, item.Value, result);
                workCondtionItem.transform.SetAsLastSibling();
                if (result == false)
                {
                    JoinButton.gameObject.SetActive(false);
                }
            }
        }
    }
    
    /// <summary>
    /// 点击申请按钮
    /// </summary>
    void CheckConition()
    {
        // The panel closes first, and CurrrentWR still holds the row for the steps below.
        UIManager.Instance.ClosePanel(GetType());
        // For IsByWork 1, a row Index below the current work ID opens TipPanel with the row, and
        // otherwise the row becomes the current work. Other rows are added through AddByWork.
        if (CurrrentWR.IsByWork == 1)
        {
            if (CurrrentWR.Index < PD.CurrentWorkID)
            {
                UIManager.Instance.OpenPanel<TipPanel>(12);
                UIManager.Instance.GetScript<TipPanel>().SetCurrentWR(CurrrentWR);
            }
            else
            {
                PD.SetCurrentWork(CurrrentWR);
            }

        }
        else
        {
            PD.AddByWork(CurrrentWR);
        }
        UIManager.Instance.GetScript<ErrandPanel>().RefreshUi();
    }
}
