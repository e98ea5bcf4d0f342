/*
 * Shows the player's monthly income, spending and profit totals, plus one pooled row per non-zero
 * category, and fades the panel in and out through its canvas group. OnInit caches the player data
 * and hides the group. OnOpen fills the three totals, builds the category rows under Content and
 * starts the particle effects. OnClose releases the rows in Content back to the pool and hides the
 * effects.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AccountBookPanel : UIPanel
{
    Tween m_Tween = null;
    private float m_DurationTime = 0.6f;
    [SerializeField]
    Text EarningLabel;

    [SerializeField]
    Text DisburseLabel;

    [SerializeField]
    Text ProfitLabel;

    [SerializeField]
    Transform Content;

    [SerializeField]
    ParticleSystem[] m_EffectList;

    PlayerData PD;

    Dictionary<string, int> CheckMoney = new Dictionary<string, int>();
    string[] DetailMoney;

    protected override void OnInit()
    {
        base.OnInit();
        PD = MonoSingleton<DataManager>.GetSingleton().PlayerData;
        // The panel starts fully transparent and click-through until OpenTween fades it in.
        m_CanvasGroup.alpha = 0f;
        m_CanvasGroup.interactable = false;
        m_CanvasGroup.blocksRaycasts = false;
        DetailMoney = new string[] { "主业收入", "副业收入", "食物支出", "红颜支出", "服饰支出", "豪宅支出", "百宝支出" };
    }

    protected override void OpenTween()
    {
        // Killing the running fade first stops an open and a close started in quick succession
        // from fighting over alpha.
        m_Tween?.Kill();
        m_Tween = m_CanvasGroup.DOFade(endValue: 1f, duration: m_DurationTime);
        // Input turns on as soon as the fade starts, not when it ends.
        m_CanvasGroup.interactable = true;
        m_CanvasGroup.blocksRaycasts = true;
    }

    protected override void CloseTween()
    {
        m_Tween?.Kill();
        m_Tween = m_CanvasGroup.DOFade(endValue: 0f, duration: m_DurationTime);
        m_CanvasGroup.interactable = false;
        m_CanvasGroup.blocksRaycasts = false;
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        OnAndroidReturn();
    }

    protected override void OnAndroidReturn()
    {
        base.OnAndroidReturn();
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        EarningLabel.text = "收入：" + Utils.CoinToUnitCoin(PD.ShouRuMoney) + "/月";
        DisburseLabel.text = "支出：" + Utils.CoinToUnitCoin(PD.ZhiChuMoney) + "/月";
        ProfitLabel.text = "盈利：" + Utils.CoinToUnitCoin(PD.ZhuanQuMoney) + "/月";
        CheckZhiChuShouRuMoney();
        for (int i = 0; i < m_EffectList.Length; i++)
        {
            m_EffectList[i].gameObject.SetActive(true);
            m_EffectList[i].Play();
        }
    }

    private void CheckZhiChuShouRuMoney() {
        // The dictionary is cleared first because Add throws on a key that is already present, and
        // this method runs on every open.
        CheckMoney.Clear();
        CheckMoney.Add("主业收入", PD.WorkMoney);
        CheckMoney.Add("副业收入", PD.ByWorkMoney);
        CheckMoney.Add("食物支出", PD.FoodZhiChuMoney);
        CheckMoney.Add("红颜支出", PD.RedFaceZhiChuMoney);
        CheckMoney.Add("服饰支出", PD.ClothesZhiChuMoney);
        CheckMoney.Add("豪宅支出", PD.HouseZhiChuMoney);
        foreach (var item in CheckMoney)
        {
            // A category with a zero amount gets no row, so a player with no house spending sees
            // one row fewer.
            if (item.Value != 0)
            {
                CreatItem(item.Key, item.Value).transform.SetAsLastSibling();
            }
        }
    }

    private AccountBookItem CreatItem(string name, int Value) 
    {
        // Rows are taken from the shared object pool under Content, and OnClose returns them to
        // that same pool.
        var item = MonoSingleton<GameObjectPool>.GetSingleton().Get("Prefabs/UIPrefabs/AccountBookItem", Content).GetComponent<AccountBookItem>();
        item.Binding(name, Value);
        return item;
    }

    protected override void OnClose()
    {
        base.OnClose();
        if (ConstValue.CanOpenButtonSound)
        {
            Utils.PlayAudio(this, AudioName.点击音效);
        }
        for (int i = 0; i < Content.childCount; i++)
        {
            MonoSingleton<GameObjectPool>.GetSingleton().Release(Content.GetChild(i).gameObject);
        }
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
                    // Each child renderer and the effect itself are drawn at layer + 1, one step
                    // above the layer passed in; for example, layer 20 draws them at 21.
                    m_EffectList[i].transform.GetChild(j).GetComponent<Renderer>().sortingOrder = layer + 1;
                }
            }

            m_EffectList[i].GetComponent<Renderer>().sortingOrder = layer + 1;
        }
    }
}
