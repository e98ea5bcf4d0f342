/*
 * List entry for one HouseRow that fills its icon and labels from the row and, when tapped, opens
 * HouseChoosePanel on that house. The Flag object marks the house in use through ShowBT and
 * HideBt.
 */
using UnityEngine;
using UnityEngine.UI;

	public class HouseItem : MonoBehaviour
	{
	    public HouseRow HR;
	    Button selfBtn;//自己
	    Image Icon;//小图标
	    Text Title;//标题
	    Text Des;//描述
	    Text CostMoney;//消费金额
	    GameObject Using;
	    int Sum;
	    void Awake()
	    {
	        selfBtn = GetComponent<Button>();
	        Icon = Misc.findChild(transform, "HoseIcon").GetComponent<Image>();
	        Title = Misc.findChild(transform, "TitleLabel").GetComponent<Text>();
	        Des = Misc.findChild(transform, "Content").GetComponent<Text>();
	        CostMoney = Misc.findChild(transform, "EarningLabel").GetComponent<Text>();
	        Using = Misc.findChild(transform, "Flag");
	        AddListener();
	    }
	    public void Show(HouseRow row, int _Sum,int _curID)
	    {
	        HR = row; 
	        Sum = _Sum;
	        SetBaseData();
	    }
	    void AddListener()
	    {
	        // The sibling index becomes the panel's index into HousePage.houseDataTmp, so the item
	        // order under the parent must match that list; HousePage is released after the panel
	        // opens.
	        selfBtn.onClick.AddListener(() => { SingletonBase<UIManager>.Instance.OpenPanel < HouseChoosePanel > (UILayer.Second).Show(HR, transform.GetSiblingIndex(), Sum);
				HousePage.Instance.Release();
			});
	    }
	
	    void SetBaseData()
	    {
	        Icon.sprite=AtlasMenager.GetSingleton().GetSprite(SpriteAtlaType.HouseHead, HR.HouseHead);
	        Title.text = HR.HouseName;
	        Des.text = HR.HouseMessage;
	        CostMoney.text = HR.HouseExpend + "/月";
	    }
	
	    public void ShowBT()
	    {
	        Using.SetActive(true);
	    }
	    public void HideBt()
	    {
	        Using.SetActive(false);
	    }
	}
