/*
 * Detail page for one food: shows its icon, name and monthly price, and swaps the buy button for a
 * "using" button when this food is the player's current one. Show sets the starting position and
 * the list size; the arrow buttons then step curIndex and read the row at that position from
 * FoodPage.Instance.foodDataTmp, which holds rows in the order the list displays them. Buying
 * records the food as current and redraws the page. Closing rebuilds FoodPage and refreshes
 * WorkConditionPanel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DiningTablePage : UIPanel
{
    public FoodRow foodRow;

    private RectTransform nameBG;
    private Button m_BuyButton;
    private Button UsingBtn;
    private Image m_FoodIcon;
    private Text m_FoodName;
    private Text m_PriceLabel;
    [SerializeField]
    protected RectTransform m_CloseRect;
    [SerializeField]
    protected RectTransform m_TopBar;
    [SerializeField]
    private ParticleSystem[] m_EffectList;
    private Button m_left;
    private Button m_right;
    /// <summary>
    /// Position of the shown row in foodDataTmp, kept within 0..maxIndex-1, where maxIndex is the
    /// list size passed to Show.
    /// </summary>
    private int curIndex;
    private int maxIndex;

    [Header("购买特效")]
    public ParticleSystem buyEff;

    #region FuntionType
    void Awake()
    {
        nameBG = Misc.findChild(transform,"FoodTitle").GetComponent<RectTransform>();
        m_BuyButton = Misc.findChild(transform, "BuyButton").GetComponent<Button>();
        UsingBtn = Misc.findChild(transform, "UsingBtn").GetComponent<Button>();
        m_FoodIcon = Misc.findChild(transform, "FoodIcon").GetComponent<Image>();
        m_FoodName = Misc.findChild(transform, "FoodName").GetComponent<Text>();
        m_PriceLabel = Misc.findChild(transform, "ValueLabel").GetComponent<Text>();
        m_left = Misc.findChild(transform, "LeftBtn").GetComponent<Button>();
        m_right = Misc.findChild(transform, "RightBtn").GetComponent<Button>();
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        for (int i = 0; i < m_EffectList.Length; i++)
        {
            m_EffectList[i].gameObject.SetActive(true);
            m_EffectList[i].Play();
        }
    }

    public void Show(FoodRow row, int CurIndex,int Max)
    {
        foodRow = row;
        curIndex = CurIndex;
        maxIndex = Max;
        // Row 11005 activates only the first effect and every other row only the second; row 11003
        // then turns both off.
        if (row.Index == 11005)
        {
            EffectShow(true);
        }
        else
        {
            EffectShow(false);
        }
        if (row.Index == 11003)
        {
            CloseAllEffect();
        }
        SetBaseData();
        ButtonShow(row);
        // Arrow visibility follows position: the first row hides the left arrow, the last hides
        // the right, and any other shows both. With Max 5, index 4 shows only the left arrow.
        if (CurIndex == 0)
        {
            m_left.gameObject.SetActive(false);
            m_right.gameObject.SetActive(true);
            return;
        }
        if (CurIndex == Max - 1)
        {
            m_left.gameObject.SetActive(true);
            m_right.gameObject.SetActive(false);
            return;
        }
        m_left.gameObject.SetActive(true);
        m_right.gameObject.SetActive(true);
    }

    private void SetBaseData()
    {
        // Takes the row's second icon name from the Food atlas, while list entries use the first
        // from FoodHead; SetNativeSize then sizes the image to that sprite.
        m_FoodIcon.sprite = AtlasMenager.GetSingleton().GetSprite(SpriteAtlaType.Food, foodRow.FoodIcon[1]);
        m_FoodIcon.SetNativeSize();
        m_FoodName.text = foodRow.FoodName;
        m_PriceLabel.text = foodRow.FoodExpend.ToString() + "/月";
    }
    /// <summary>
    /// Does the same work as Show but with the stored curIndex and maxIndex; it runs after buying
    /// or paging.
    /// </summary>
    private void RefreshUIData(FoodRow row)
    {
        foodRow = row;
        if (row.Index == 11005)
        {
            EffectShow(true);
        }
        else
        {
            EffectShow(false);
        }
        if (row.Index == 11003)
        {
            CloseAllEffect();
        }
        SetBaseData();
        ButtonShow(row);
        if (curIndex == 0)
        {
            m_left.gameObject.SetActive(false);
            m_right.gameObject.SetActive(true);
            return;
        }
        if (curIndex == maxIndex - 1)
        {
            m_left.gameObject.SetActive(true);
            m_right.gameObject.SetActive(false);
            return;
        }
        m_left.gameObject.SetActive(true);
        m_right.gameObject.SetActive(true);
    }

    protected override void AddListener()
    {
        base.AddListener();
        m_left.onClick.AddListener(Left);
        m_right.onClick.AddListener(Right);
        //点击购买事件
        m_BuyButton.onClick.AddListener(BuyThis);
    }
    #endregion
    #region Listener
    private void ButtonShow(FoodRow row)
    {
        // The buy button is hidden and the "using" button shown only for the food whose Index
        // equals the player's CurrentFoodID.
        if (row.Index == DataManager.GetSingleton().PlayerData.CurrentFoodID)
        {
            m_BuyButton.gameObject.SetActive(false);
            UsingBtn.gameObject.SetActive(true);
        }
        else
        {
            m_BuyButton.gameObject.SetActive(true);
            UsingBtn.gameObject.SetActive(false);
        }
    }
    private void CloseAllEffect()
    {
        // Requires m_EffectList to hold at least two systems; entries 0 and 1 are the pair that
        // EffectShow switches between.
        m_EffectList[0].gameObject.SetActive(false);
        m_EffectList[1].gameObject.SetActive(false);
    }
    private void EffectShow(bool isHuoGuo)
    {
        if (isHuoGuo)
        {
            m_EffectList[0].gameObject.SetActive(true);
            if (!m_EffectList[0].isPlaying)
            {
                m_EffectList[0].Play();
            }
            m_EffectList[1].gameObject.SetActive(false);
        }
        else
        {
            m_EffectList[0].gameObject.SetActive(false);
            m_EffectList[1].gameObject.SetActive(true);
            if (!m_EffectList[1].isPlaying)
            {
                m_EffectList[1].Play();
            }
        }
    }
    private void BuyThis()
    {
        // SetCurrentFood runs before RefreshUIData so that ButtonShow sees the new CurrentFoodID
        // and swaps to the "using" button.
        DataManager.GetSingleton().PlayerData.SetCurrentFood(foodRow);
        RefreshUIData(foodRow);
        Utils.PlayAudio(this, AudioName.点击音效);
        UITip.Tip("购买成功！");
        buyEff.Play();
    }

    private void Left()
    {
        curIndex -= 1;
        // Clamped at 0, so pressing left on the first row redraws it instead of looking up key -1,
        // which foodDataTmp does not contain.
        if (curIndex < 0)
        {
            curIndex = 0;
        }
        // foodDataTmp keys are display positions, so paging steps through rows in the list's
        // on-screen order.
        foodRow = FoodPage.Instance.foodDataTmp[curIndex];
        RefreshUIData(foodRow);
        Utils.PlayAudio(this, AudioName.点击音效);
    }

    private void Right()
    {
        curIndex += 1;
        // For example, with maxIndex 4, curIndex 3 plus 1 gives 4, which is clamped back to 3.
        if (curIndex > maxIndex - 1)
        {
            curIndex = maxIndex - 1;
        }
        foodRow = FoodPage.Instance.foodDataTmp[curIndex];
        RefreshUIData(foodRow);
        Utils.PlayAudio(this, AudioName.点击音效);
    }
    #endregion

    protected override void OnClose()
    {
        base.OnClose();
        for (int i = 0; i < m_EffectList.Length; i++)
        {
            m_EffectList[i].gameObject.SetActive(false);
        }
        // FoodPage rebuilds its list so that the current-food flag and the ordering reflect a
        // purchase made here.
        FoodPage.Instance.RefreUIData();
        UIManager.GetSingleton().GetScript<WorkConditionPanel>().RefreshUI();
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
                    // Each child of an effect needs a Renderer, or setting sortingOrder on the
                    // null result throws; the children and the system itself all sort one above
                    // the layer.
                    m_EffectList[i].transform.GetChild(j).GetComponent<Renderer>().sortingOrder = layer + 1;
                }
            }
            m_EffectList[i].GetComponent<Renderer>().sortingOrder = layer + 1;
        }
    }
    protected override void OpenTween()
    {
        base.OpenTween();
        // Places the close control one width left of its slot and the top bar one height above its
        // slot; both then slide in over 0.4 seconds, with the top bar stopping at UI_Adapter's Y.
        m_CloseRect.anchoredPosition = new Vector2(-m_CloseRect.rect.width, m_CloseRect.anchoredPosition.y);
        m_TopBar.anchoredPosition = new Vector2(m_TopBar.anchoredPosition.x, m_TopBar.rect.height);
        m_TopBar.DOAnchorPosY(m_TopBar.GetComponent<UI_Adapter>().Y, 0.4f);
        m_CloseRect.DOAnchorPosX(0, 0.4f);
    }
}
