/*
 * Runs a two-tab panel listing prop rows and gift rows from table data. Init, run from OnInit,
 * creates one pooled item per table row, keyed by the row Index, and caches the background slide
 * target. The toggles switch tabs by swapping CanvasGroup settings. OnOpen selects the prop tab
 * and refreshes both lists, and each item's button comes from its two-value plan entry in
 * PlayerData. A DayChange event asks PlayerData to advance the selected item and gift timers,
 * passing the refresh methods as callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class TreasureBoxPanel : UIPanel
{
    [SerializeField]
    protected RectTransform m_CloseRect;
    [SerializeField]
    protected RectTransform m_TopBar;
    [SerializeField]
    protected RectTransform ItemContent;
    [SerializeField]
    protected RectTransform GiftContent;
    [SerializeField]
    private ParticleSystem[] m_EffectList;
    [SerializeField]
    private Toggle m_PropToggle;
    [SerializeField]
    private Toggle m_GiftToggle;
    /// <summary>
    /// Set in Init and read by both refresh methods and the DayChange callbacks.
    /// </summary>
    private PlayerData PD;

    /// <summary>
    /// The row dictionaries and the item dictionaries share keys (row Index), and the refresh
    /// methods look items up by that key, so every table row must have its item.
    /// </summary>
    private Dictionary<int, BaiBaoPropRow> DicBBP;
    private Dictionary<int, TreasureBoxPropItem> DicBpItems;
    private Dictionary<int, GiftRow> DicGR;
    private Dictionary<int, TreasureBoxGiftItem> DicBGItems;

    //拖动刷新参数
    Vector2 m_refreshItemV;
    /// <summary>
    /// Start positions with the content's original x and y 0; each refresh snaps the content back
    /// to them.
    /// </summary>
    Vector2 m_refreshGiftV;

    RectTransform rc;
    /// <summary>
    /// Target y for the background slide in OpenTween.
    /// </summary>
    float moveY;

    [SerializeField]
    private ScrollRect m_PropList;
    [SerializeField]
    private ScrollRect m_GiftList;
    [SerializeField]
    private CanvasGroup m_PropCanvasGroup;
    [SerializeField]
    private CanvasGroup m_GiftCanvasGroup;

    protected override void OnInit()
    {
        base.OnInit();
        Init();
    }
    protected override void AddListener()
    {
        m_PropToggle.AddListener(isOn =>
        {
            // Only the toggle turning on acts, and it sets both CanvasGroups, so the toggle
            // turning off needs no branch.
            if (isOn)
            {
                m_PropCanvasGroup.alpha = 1;
                m_PropCanvasGroup.interactable = true;
                m_PropCanvasGroup.blocksRaycasts = true;
                m_GiftCanvasGroup.alpha = 0;
                m_GiftCanvasGroup.interactable = false;
                m_GiftCanvasGroup.blocksRaycasts = false;

                Vector2 v = m_PropList.content.anchoredPosition;
                v.y = -m_PropList.viewport.rect.height;
                m_PropList.content.anchoredPosition = v;
            }
        });
        m_GiftToggle.AddListener(isOn =>
        {
            if (isOn)
            {
                m_GiftCanvasGroup.alpha = 1;
                m_GiftCanvasGroup.interactable = true;
                m_GiftCanvasGroup.blocksRaycasts = true;
                m_PropCanvasGroup.alpha = 0;
                m_PropCanvasGroup.interactable = false;
                m_PropCanvasGroup.blocksRaycasts = false;

                Vector2 v = m_GiftList.content.anchoredPosition;
                v.y = -m_GiftList.viewport.rect.height;
                m_GiftList.content.anchoredPosition = v;
            }
        });
        // 每天检查选中的道具和礼物是否到期，到期则刷新列表
        MonoSingleton<EventCenterManager>.GetSingleton().AddListener(EventType.DayChange, () => PD.AddSeletItemTime(ItemRefreshUi));
        MonoSingleton<EventCenterManager>.GetSingleton().AddListener(EventType.DayChange, () => PD.AddSeletGiftTime(GiftRefreshUi));
    }
    private void Init()
    {
        PD = DataManager.Instance.PlayerData;

        m_refreshItemV = new Vector2(ItemContent.anchoredPosition.x, 0);
        m_refreshGiftV = new Vector2(GiftContent.anchoredPosition.x, 0);

        ItemInit();
        GiftInit();

        // moveY is worked out once from the starting position and half the value from GetUnsafeAreaHeight().
        // OpenTween slides the background there on every open.
        rc = Misc.findChild(transform, "BackGround").GetComponent<RectTransform>();
        // For example, a background at y -50 with an unsafe-area height of 80 gives moveY = -50 -
        // 40 = -90.
        moveY = rc.anchoredPosition.y - CanvasManager.Instance.GetUnsafeAreaHeight() / 2;
    }
    private void ItemInit()
    {
        DicBpItems = new Dictionary<int, TreasureBoxPropItem>();
        DicBBP = new Dictionary<int, BaiBaoPropRow>();

        DicBBP = BaiBaoProp.Instance.GetAllRows();
        foreach (var item in DicBBP)
        {
            // Items are parented to the tab's content and moved last, so list order follows the
            // table's enumeration order; a repeated Index would make Add throw.
            GameObject go = GameObjectPool.Instance.Get("Prefabs/UIPrefabs/TreasureBoxPropItem", ItemContent.transform);
            TreasureBoxPropItem treasureBoxPropItem = go.GetComponent<TreasureBoxPropItem>();
            treasureBoxPropItem.BindingItem(item.Value);
            treasureBoxPropItem.transform.SetAsLastSibling();
            DicBpItems.Add(item.Value.Index, treasureBoxPropItem);
        }
    }
    private void GiftInit()
    {
        DicBGItems = new Dictionary<int, TreasureBoxGiftItem>();
        DicGR = new Dictionary<int, GiftRow>();

        DicGR = Gift.Instance.GetAllRows();
        foreach (var item in DicGR)
        {
            GameObject go = GameObjectPool.Instance.Get("Prefabs/UIPrefabs/TreasureBoxGiftItem", GiftContent.transform);
            TreasureBoxGiftItem treasureBoxGiftItem = go.GetComponent<TreasureBoxGiftItem>();
            treasureBoxGiftItem.BindingItem(item.Value);
            treasureBoxGiftItem.transform.SetAsLastSibling();
            DicBGItems.Add(item.Value.Index, treasureBoxGiftItem);
        }
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        // Setting isOn to a value it already has raises no change event, so reopening on the prop
        // tab leaves the CanvasGroups as they were.
        m_PropToggle.isOn = true;
        RefreshUi();
        for (int i = 0; i < m_EffectList.Length; i++)
        {
            m_EffectList[i].gameObject.SetActive(true);
            m_EffectList[i].Play();
        }
        Utils.PlayMainAudio(this, AudioName.月光宝盒界面);
    }
    /// <summary>
    /// 刷新
    /// </summary>
    public void RefreshUi()
    {
        ItemRefreshUi();
        GiftRefreshUi();
    }

    /// <summary>
    /// 刷新道具界面
    /// </summary>
    public void ItemRefreshUi()
    {
        ItemContent.anchoredPosition = m_refreshItemV;

        foreach (var item in DicBBP)
        {
            // Every row Index needs a plan entry here, or the lookup throws. The two plan values
            // decide the button.
            var value = PD.DicItemPlan[item.Value.Index.ToString()];

            // Examples: {0,0} shows TriggerButton when no item is selected and hides the buttons
            // when one is; {5,5} shows FinishedFlag if the Index is in ItemList, otherwise
            // GetButton; {3,9} shows the progress bar through UnFinishedFlag.
            if (value[0] == value[1])
            {
                if (value[0] == 0)
                {
                    if (PD.CurrentSelectItemID != 0)
                    {
                        DicBpItems[item.Value.Index].CloseBT();
                    }
                    else
                    {
                        DicBpItems[item.Value.Index].OpenBT(ItemBTType.TriggerButton);
                    }
                }
                else
                {
                    if (PD.ItemList.Contains(item.Value.Index))
                    {
                        DicBpItems[item.Value.Index].OpenBT(ItemBTType.FinishedFlag);
                    }
                    else
                    {
                        DicBpItems[item.Value.Index].OpenBT(ItemBTType.GetButton);
                    }
                }
            }
            else
            {
                DicBpItems[item.Value.Index].OpenBT(ItemBTType.UnFinishedFlag);
            }
        }
    }

    /// <summary>
    ///  刷新礼物界面
    /// </summary>
    public void GiftRefreshUi()
    {
        GiftContent.anchoredPosition = m_refreshGiftV;

        foreach (var item in DicGR)
        {
            var value = PD.DicGiftPlan[item.Value.Index.ToString()];

            // Unlike props, there is no zero check here. With equal plan values and no gift
            // selected every row offers TriggerButton; once a gift is selected, only that row
            // shows GetButton and the others are hidden.
            if (value[0] == value[1])
            {
                if (PD.CurrentSelectGiftID == 0)
                {
                    DicBGItems[item.Value.Index].OpenBT(GiftBTType.TriggerButton);
                }
                else
                {
                    if (item.Value.Index == PD.CurrentSelectGiftID)
                    {
                        DicBGItems[item.Value.Index].OpenBT(GiftBTType.GetButton);
                    }
                    else
                    {
                        DicBGItems[item.Value.Index].CloseBT();
                    }
                }
            }
            else
            {
                DicBGItems[item.Value.Index].OpenBT(GiftBTType.UnFinishedFlag);
            }
        }
    }

    protected override void OnClose()
    {
        base.OnClose();
        Debug.LogError("OnClose");
        for (int i = 0; i < m_EffectList.Length; i++)
        {
            m_EffectList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Effect renderers and the renderers on their direct children are sorted one above the panel
    /// layer so particles draw over the panel.
    /// </summary>
    public override void SetLayer(int layer)
    {
        base.SetLayer(layer);
        for (int i = 0; i < m_EffectList.Length; i++)
        {
            if (m_EffectList[i].transform.childCount > 0)
            {
                for (int j = 0; j < m_EffectList[i].transform.childCount; j++)
                {
                    m_EffectList[i].transform.GetChild(j).GetComponent<Renderer>().sortingOrder = layer + 1;
                }
            }
            m_EffectList[i].GetComponent<Renderer>().sortingOrder = layer + 1;
        }
    }

    protected override void OpenTween()
    {
        base.OpenTween();

        // The close button starts one width off to the left and the top bar one height above. All
        // three tweens then run over 0.4 s, the top bar to the Y held by its UI_Adapter.
        m_CloseRect.anchoredPosition = new Vector2(-m_CloseRect.rect.width, m_CloseRect.anchoredPosition.y);
        m_TopBar.anchoredPosition = new Vector2(m_TopBar.anchoredPosition.x, m_TopBar.rect.height);

        rc.DOAnchorPosY(moveY, 0.4f);
        m_TopBar.DOAnchorPosY(m_TopBar.GetComponent<UI_Adapter>().Y, 0.4f);
        m_CloseRect.DOAnchorPosX(0, 0.4f);
    }
}
