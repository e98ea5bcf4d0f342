/*
 * One outfit entry in ClothPage's list: it shows the outfit's text, monthly cost and pooled icon,
 * and its enter button opens ClothChoosePanel at this item's current list position. It keeps two
 * positions, the current one that ClothPage rewrites on each refresh and the original one that
 * HideBT returns to, while ShowBT moves the item to the top and shows its flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

//管理UI的Item

public class ClothItem : UIItem
{
    [SerializeField]
    protected RectTransform m_IconParent;

    [SerializeField]
    protected Text Content;

    [SerializeField]
    protected Text EarningLabel;

    [SerializeField]
    protected Text TitleLabel;

    [SerializeField]
    protected GameObject Flag;

    /// <summary>
    /// 进入按钮
    /// </summary>
    [SerializeField]
    protected Button EnterBT;

    private bool IsFirst = true;

    public int CurrentClickIndex;
    public int BeforeClickIndex;

    private ClothesRow currentCR;

    public void BindingItem(ClothesRow CR)
    {
        currentCR = CR;
        Content.text =  currentCR.ClothesMessage;
        TitleLabel.text =  currentCR.ClothesName;
        EarningLabel.text = Utils.CoinToUnitCoin(currentCR.ClothesExpend) + "/月";
        // Each call adds a new pooled icon under m_IconParent, built from the second ClothesIcon
        // entry.
        MonoSingleton<GameObjectPool>.GetSingleton().Get("Prefabs/BeautyRoles/" + CR.ClothesIcon[1], m_IconParent);
        // IsFirst ensures the enter listener is added only once even if the item is bound again.
        if (IsFirst)
        {
            EnterBT.onClick.AddListener(OpenClothChoose);
            IsFirst = false;
        }
    }

    public void SetIndex(int ClockIndex)
    {
        CurrentClickIndex = ClockIndex;
    }

    public void SetBeforeIndex(int ClockIndex)
    {
        BeforeClickIndex = ClockIndex;
    }


    public int GetClothesID()
    {
        return currentCR.Index;
    }


    public void HideBT()
    {
        Flag.SetActive(false);
        // Moves the item back to the sibling position it was first created at.
        transform.SetSiblingIndex(BeforeClickIndex);
    }

    public void ShowBT()
    {
        Flag.SetActive(true);
        transform.SetAsFirstSibling();
    }

    //打开衣服选择界面
    private void OpenClothChoose()
    {

        //打开需要的界面
        UIManager.GetSingleton().OpenPanel<ClothChoosePanel>(13);
        // Must run after OpenPanel, because OnOpen copies idLis, which SetCurrentIndex indexes.
        UIManager.GetSingleton().GetScript<ClothChoosePanel>().SetCurrentIndex(CurrentClickIndex);
        //根据本身的结构设置下标
    }



}
