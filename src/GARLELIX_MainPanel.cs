/*
 * Main screen HUD. On the first open it registers day, month and year listeners with
 * EventCenterManager; the day listener refreshes the date text and the year listener refreshes
 * age, the year fill and the years left. ShowBgDo toggles the panels in RectTrans between fixed
 * positions off to the sides and the positions recorded in OnOpen. Most buttons go to OpenTip, and
 * SettingBT goes to StopGameBT.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class GARLELIX_MainPanel : UIPanel
{

	/// <summary>
	/// Guards the registration so a reopen adds no second copy of the listeners.
	/// </summary>
	private bool openFirst = true;

	public Button WorkBT;
	public Button HouseBT;
	public Button ClothesBT;
	public Button WomanBT;
	public Button CarBT;
	public Button SchoolBT;
	public Button FoodBT;
	public Button ShopBT;
	public Button SettingBT;

	public Text TimeText;
	public Text YearText; //年龄
	public Image MonthFill;
	public Text MonthFillText;

	public Text LifeText;
	public Text HappyText;
	public Text MoneyText;
	public Text ShouRuText;
	public Text ZhiChuText;
	public Text ZhuanQuText;

	public Button ShowBgBT;
	/// <summary>
	/// Order matters: ShowBgDo gives indexes 0 to 3 their own moves and a shared one to the rest.
	/// </summary>
	public List<RectTransform> RectTrans = new List<RectTransform>();
	/// <summary>
	/// OnOpen adds to this list on every open, so indexes 0 to Count-1 always hold the positions
	/// from the first open.
	/// </summary>
	private List<Vector2> RectTransV = new List<Vector2>();
	private float ShowBgMoveTime = 1f;
	/// <summary>
	/// True means the next press moves the panels out.
	/// </summary>
	private bool ShowBgBool = true;
	string format = "YYYY-MM-dd";

	protected override void AddListener()
	{
		base.AddListener();
		WorkBT.onClick.AddListener(OpenTip);
		HouseBT.onClick.AddListener(OpenTip);
		ClothesBT.onClick.AddListener(() => {
		});
		WomanBT.onClick.AddListener(OpenTip);
		CarBT.onClick.AddListener(OpenTip);
		SchoolBT.onClick.AddListener(OpenTip);
		FoodBT.onClick.AddListener(OpenTip);
		ShopBT.onClick.AddListener(OpenTip);
		SettingBT.onClick.AddListener(StopGameBT);

		ShowBgBT.onClick.AddListener(ShowBgDo);
	}
	protected override void OnOpen()
	{
		if (openFirst)
		{
			MonoSingleton<EventCenterManager>.GetSingleton().AddListener(EventType.DayChange, UIforDayChange);
			MonoSingleton<EventCenterManager>.GetSingleton().AddListener(EventType.MonChange, UIforMonChange);
			MonoSingleton<EventCenterManager>.GetSingleton().AddListener(EventType.YearChange, UIforYearChange);
			openFirst = false;
		}
		// OpenMask runs 1.5 seconds after every open.
		Utils.Delay(this, 1.5f, OpenMask);
		for (int i = 0; i < RectTrans.Count; i++)
		{
			// localPosition is a Vector3, and storing it as a Vector2 drops z.
			RectTransV.Add(RectTrans[i].localPosition);
		}
	}

	void UIforDayChange()
	{
		// MainPanel's DayChange listener has already added the day.
		TimeText.text = (MonoSingleton<DataManager>.GetSingleton().PlayerData.GetDataTime());
		Debug.Log("MainPanelDebug...");
	}

	void UIforMonChange()
	{

	}
	void UIforYearChange()
	{
		YearText.text = "当前年龄:" + MonoSingleton<DataManager>.GetSingleton().PlayerData.GetYear().ToString() + "岁";
		MonthFill.fillAmount = MonoSingleton<DataManager>.GetSingleton().PlayerData.GetYearFloat();
		// Years left equals LifeYearLong minus the current age; for example, 80 minus 25 gives 55.
		MonthFillText.text = "离去世还有" + (MonoSingleton<DataManager>.GetSingleton().PlayerData.LifeYearLong - MonoSingleton<DataManager>.GetSingleton().PlayerData.GetYear()).ToString() + "年";
	}
	void ShowBgDo()
	{
		if (ShowBgBool)
		{
			ShowBgBool = false;
			for (int i = 0; i < RectTrans.Count; i++)
			{
				if (i == 0)
				{
					// Index 0 moves in local space to Y 0.
					RectTrans[i].DOLocalMoveY(0, ShowBgMoveTime);
				}
				else if (i == 1)
				{
					// DOMoveY works in world space, unlike the local moves used for the other
					// indexes.
					RectTrans[i].DOMoveY(62, ShowBgMoveTime);
				}
				else if (i == 2)
				{
					// Indexes 2 and 3 slide to opposite sides, at local X 784 and -784.
					RectTrans[i].DOLocalMoveX(784, ShowBgMoveTime);
				}
				else if (i == 3)
				{
					RectTrans[i].DOLocalMoveX(-784, ShowBgMoveTime);
				}
				else
				{
					// The remaining panels take 0.3 seconds longer than the others.
					RectTrans[i].DOMoveY(-71, ShowBgMoveTime + 0.3f);
				}
			}
		}
		else
		{
			ShowBgBool = true;
			for (int i = 0; i < RectTrans.Count; i++)
			{
				// The Vector2 turns into a Vector3 with z set to 0, and snapping is off.
				RectTrans[i].DOLocalMove(RectTransV[i], ShowBgMoveTime,false);
			}
		}
	}
	protected override void OnAndroidReturn()
	{

	}
	protected override void OnClose()
	{
		base.OnClose();
	}

	void StopGameBT()
	{

	}

	void OpenTip()
	{

	}

	void OpenMask()
	{

	}
}
