/*
 * Shows one outfit at a time from the list ClothPage built, with left and right arrows to step
 * through it and a button that makes the shown outfit the player's current one. OnOpen copies the
 * list, and the caller must then call SetCurrentIndex, which every step reuses to redraw the name,
 * monthly cost, pooled model, arrows and buttons. Closing refreshes ClothPage and the work
 * condition panel so they show the new choice.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class ClothChoosePanel : UIPanel
{
    [SerializeField]
    protected UnityEngine.RectTransform m_CloseRect;

    [SerializeField]
    protected UnityEngine.RectTransform m_TopBar;


    [SerializeField]
    protected Button LeftBT;
    [SerializeField]
    protected Button RightBT;

    [SerializeField]
    protected Text Name;

    [SerializeField]
    protected Text CostNum;

    [SerializeField]
    protected Button CostBtn;

    [SerializeField]
    protected Button UseButton;

    [SerializeField]
    protected Canvas m_UILayer;

    [Header("购买特效")]
    public ParticleSystem buyEff;

    private PlayerData PD;
    private Dictionary<int, ClothesRow> dicCR;
    /// <summary>
    /// A copy of ClothPage's ordered ID list, so positions here match the item positions on that
    /// page.
    /// </summary>
    private List<int> idLis;
    private int CurrentClickIndex;
    private int CurrentClothesID;

    private ClothesRow CurrentCR;
    private GameObject ClothesModel;
    protected override void OnInit()
    {
        base.OnInit();
        PD = MonoSingleton<DataManager>.GetSingleton().PlayerData;
        dicCR = Clothes.Instance.GetAllRows();
        idLis = new List<int>();
        UseButton.interactable = false;
    }


    protected override void AddListener()
    {
        base.AddListener();
        LeftBT.onClick.AddListener(LeftDo);
        RightBT.onClick.AddListener(RightDo);
        CostBtn.onClick.AddListener(BuyThis);
    }


    protected override void OnOpen()
    {
        base.OnOpen();
        idLis.Clear();
        idLis.AddRange(UIManager.GetSingleton().GetScript<ClothPage>().idLis);
    }

    public void SetCurrentIndex(int Index)
    {
        this.CurrentClickIndex = Index;
        // Index must be inside idLis and its ID must be a key of dicCR, or the lookups throw.
        this.CurrentClothesID = idLis[Index];
        CurrentCR = dicCR[CurrentClothesID];
        Name.text = CurrentCR.ClothesName;
        CostNum.text = Utils.CoinToUnitCoin(CurrentCR.ClothesExpend) + "/月";
        // Only one model is held at a time: the previous one goes back to the pool before the new
        // one, from the second ClothesIcon entry, is parented to this panel.
        if (ClothesModel != null)
        {
            MonoSingleton<GameObjectPool>.GetSingleton().Release(ClothesModel);
        }
        ClothesModel = MonoSingleton<GameObjectPool>.GetSingleton().Get("Prefabs/Roles/" + CurrentCR.ClothesIcon[1], transform);
        Utils.ResetLocalPosition(ClothesModel.transform);

        // The first branch wins at index 0, so with a single entry the right arrow stays shown and
        // RightDo clamps back to 0.
        if (CurrentClickIndex == 0)
        {
            LeftBT.gameObject.SetActive(false);
            RightBT.gameObject.SetActive(true);
        }
        else if (CurrentClickIndex == idLis.Count - 1)
        {
            RightBT.gameObject.SetActive(false);
            LeftBT.gameObject.SetActive(true);
        }
        else
        {
            RightBT.gameObject.SetActive(true);
            LeftBT.gameObject.SetActive(true);
        }

        // The buy button shows only for an outfit that is not already current; the current one
        // shows the use button instead.
        if (PD.CurrentClothesID == CurrentClothesID)
        {
            CostBtn.gameObject.SetActive(false);
            UseButton.gameObject.SetActive(true);
        }
        else
        {
            if (!CostBtn.gameObject.activeInHierarchy)
            {
                CostBtn.gameObject.SetActive(true);
            }
            UseButton.gameObject.SetActive(false);

        }
    }


    protected override void OpenTween()
    {
        base.OpenTween();
        //打开界面执行动画

        m_CloseRect.anchoredPosition = new Vector2(-m_CloseRect.rect.width, m_CloseRect.anchoredPosition.y);
        m_TopBar.anchoredPosition = new Vector2(m_TopBar.anchoredPosition.x, m_TopBar.rect.height);

        m_TopBar.DOAnchorPosY(m_TopBar.GetComponent<UI_Adapter>().Y, 0.4f);
        m_CloseRect.DOAnchorPosX(0, 0.4f);
    }

    private void LeftDo()
    {
        // Clamping keeps the index inside the list even if the arrow is pressed at the start.
        CurrentClickIndex -= 1;
        if (CurrentClickIndex < 0)
        {
            CurrentClickIndex = 0;
        }

        SetCurrentIndex(CurrentClickIndex);
        Utils.PlayAudio(this, AudioName.点击音效);
    }


    private void RightDo()
    {
        // Clamping keeps the index at the last entry even if the arrow is pressed at the end.
        CurrentClickIndex += 1;
        if (CurrentClickIndex > idLis.Count - 1)
        {
            CurrentClickIndex = idLis.Count - 1;
        }
        SetCurrentIndex(CurrentClickIndex);
        Utils.PlayAudio(this, AudioName.点击音效);
    }

    private void BuyThis()
    {
        // Sets the outfit as current, then broadcasts ChangeCloth with the resulting current ID;
        // the button toggle below repeats the check from SetCurrentIndex.
        PD.SetCurrentClothes(CurrentCR);
        MonoSingleton<EventCenterManager>.GetSingleton().BroadCastEvent(EventType.ChangeCloth,PD.CurrentClothesID);
        if (PD.CurrentClothesID == CurrentClothesID)
        {
            CostBtn.gameObject.SetActive(false);
            UseButton.gameObject.SetActive(true);
        }
        else
        {
            if (!CostBtn.gameObject.activeInHierarchy)
            {
                CostBtn.gameObject.SetActive(true);
            }
            UseButton.gameObject.SetActive(false);

        }

        UITip.Tip("购买成功！");
        Utils.PlayAudio(this, AudioName.点击音效);

        buyEff.Play();

    }

    protected override void OnClose()
    {
        base.OnClose();
        UIManager.GetSingleton().GetScript<ClothPage>().RefreshUi();
        // The canvas order raised in SetLayer is put back to 0 once the panel closes.
        m_UILayer.sortingOrder = 0;
        UIManager.GetSingleton().GetScript<WorkConditionPanel>().RefreshUI();
    }

    public override void SetLayer(int layer)
    {
        // The canvas order is set two above the given layer, so layer 13 gives 15.
        base.SetLayer(layer);
        //设置渲染层级
        m_UILayer.sortingOrder = layer + 2;
        
    }



}
