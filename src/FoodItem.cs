/*
 * List entry for one food. Show stores the row and the list size and fills the icon, name,
 * description and monthly cost. The enter button opens DiningTablePage at this entry's position,
 * and ShowBT and HideBT toggle the "Flag" child that marks the current food.
 */
using UnityEngine;
using UnityEngine.UI;

public class FoodItem : MonoBehaviour
{
    public FoodRow FR;
    private Image Icon;
    private Text Title, Des, CostMoney;
    /// <summary>
    /// This button is not looked up in Awake, so it must already be assigned when Awake calls
    /// AddListener.
    /// </summary>
    public Button m_EnterButton;
    private GameObject Using;
    private int max;

    private void Awake()
    {
        Icon = Misc.findChild(transform, "FoodIcon").GetComponent<Image>();
        Title = Misc.findChild(transform, "TitleLabel").GetComponent<Text>();
        Des = Misc.findChild(transform, "Content").GetComponent<Text>();
        CostMoney = Misc.findChild(transform, "EarningLabel").GetComponent<Text>();
        Using = Misc.findChild(transform, "Flag");
        AddListener();
    }

    public void Show(FoodRow row,int _max)
    {
        FR = row;
        max = _max;
        SetBaseData();
    }

    private void SetBaseData()
    {
        Icon.sprite = AtlasMenager.GetSingleton().GetSprite(SpriteAtlaType.FoodHead, FR.FoodIcon[0]);
        Title.text = FR.FoodName;
        Des.text = FR.FoodMessage;
        CostMoney.text = FR.FoodExpend + "/月";
    }

    private void AddListener()
    {
        m_EnterButton.onClick.AddListener(() =>
        {
            // The sibling index equals this row's key in FoodPage.foodDataTmp, so the detail
            // page's arrows start from this entry.
            UIManager.Instance.OpenPanel<DiningTablePage>(14).Show(FR, transform.GetSiblingIndex(),max);
        });
    }
    public void ShowBT()
    {
        Using.SetActive(true);
    }
    public void HideBT()
    {
        Using.SetActive(false);
    }
}
