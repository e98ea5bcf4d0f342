/*
 * Work screen that shows progress through the month for the current job. OnInit caches PlayerData,
 * prepares SelectedTween and sets the mini heads from the current clothes. OnOpen picks the fill
 * and effect for the job's build type, hides the bars, starts the effects and resets the month
 * timer. OnUpdate eases the fill toward the share of days gone; when it is nearly full, it resets,
 * plays the coin sound and plays the effect. The buttons and toggles open other pages and close
 * this one, and those pages' onClose reopens it through ReopenWorkPage with the bars spread.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class WorkPage : UIPanel
{
	[SerializeField]
	private RectTransform m_TopBar;
	[SerializeField]
	private RectTransform m_BottomBar;
	[SerializeField]
	private ParticleSystem[] m_EffectList;
	[SerializeField]
	private ButtonEvent m_ClothButton;
	[SerializeField]
	private ButtonEvent m_ErrandButton;
	[SerializeField]
	private ButtonEvent m_FoodButton;
	[SerializeField]
	private ButtonEvent m_IndustrialButton;
	[SerializeField]
	private ButtonEvent m_BeautyButton;
	/// <summary>
	/// Cached in OnInit; LoadingEffect reads it, so OnInit must come before OnOpen.
	/// </summary>
	private PlayerData PD;
	[SerializeField]
	private List<Image> m_Fills;
	[SerializeField]
	private List<Image> m_Heards;
	/// <summary>
	/// Anchored X of m_WorkMap for each building, in the same order as m_Fills and m_Effects; index
	/// 0 is used when there is no job.
	/// </summary>
	[SerializeField]
	private List<int> ViweX;
	/// <summary>
	/// Runs parallel to m_Fills, so m_Effects[i] plays for m_Fills[i].
	/// </summary>
	[SerializeField]
	private List<ParticleSystem> m_Effects;
	[SerializeField]
	private RectTransform m_WorkMap;
	[Header("SelectedTween")]
	[SerializeField]
	private SelectedTween m_SelectedTween;
	[SerializeField]
	private Toggle m_MenuToggle;
	[SerializeField]
	private Toggle m_FoodToggle;
	[SerializeField]
	private Toggle m_BeautyToggle;
	[SerializeField]
	private Toggle m_CostumeToggle;
	[SerializeField]
	private Toggle m_VillaToggle;
	[SerializeField]
	private Toggle m_TreasureBoxToggle;
	/// <summary>
	/// Null when there is no job, which turns the timer off in OnOpen and OnUpdate.
	/// </summary>
	private Image LoadImage;
	private ParticleSystem LoadEffect;
	private float Timess;
	private float ResidueDay;
	private float DaysLeft;
	private float TrageAmount;

	protected override void OnInit()
	{
		base.OnInit();
		PD = MonoSingleton<DataManager>.GetSingleton().PlayerData;
		m_SelectedTween.Init();
		// Uses the second icon of the current clothes.
		ChangeMinHeard(Clothes.Instance[PD.CurrentClothesID].ClothesIcon[1]);
	}
	protected override void OnOpen()
	{
		base.OnOpen();
		LoadingEffect();
		// A duration of 0 hides the bars at once; ReopenWorkPage spreads them again.
		ShrinkPage(0f);
		for (int i = 0; i < m_EffectList.Length; i++)
		{
			m_EffectList[i].gameObject.SetActive(true);
			m_EffectList[i].Play();
		}
		for (int i = 0; i < m_Effects.Count; i++)
		{
			m_Effects[i].gameObject.SetActive(true);
		}
		// LoadingEffect has just run, so LoadImage matches the current job.
		if (LoadImage != null)
		{
			SetTime();
		}
	}
	void SetTime()
	{
		// ResidueDay is the day count from SetDaysInMonth and the divisor in OnUpdate; DaysLeft
		// counts down from it.
		ResidueDay = PD.SetDaysInMonth();
		// For example, 30 days sets DaysLeft to 30, which makes the fill target 0.
		DaysLeft = ResidueDay;
		LoadImage.fillAmount = 0f;
	}
	void UIforDayChange()
	{
		// Each DayChange lowers DaysLeft, so the fill target 1 - DaysLeft/ResidueDay grows; with 20
		// days, 5 passed gives 0.25.
		DaysLeft--;
	}
	protected override void OnClose()
	{
		for (int i = 0; i < m_EffectList.Length; i++)
		{
			m_EffectList[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < m_Effects.Count; i++)
		{
			m_Effects[i].gameObject.SetActive(false);
		}
	}
	protected override void AddListener()
	{
		m_ClothButton.onButtonClick = (eventData, button) =>
		{
			PD.SetBuildType(BuildType.TianMao);
			// Sets the build type, opens ErrandPanel so that closing it reopens this page, and
			// then closes this page.
			SingletonBase<UIManager>.Instance.OpenPanel<ErrandPanel>(10).onClose = ReopenWorkPage;
			SingletonBase<UIManager>.Instance.ClosePanel(GetType());
		};
		m_ErrandButton.onButtonClick = (eventData, button) =>
		{
			PD.SetBuildType(BuildType.ShunFen);
			SingletonBase<UIManager>.Instance.OpenPanel<ErrandPanel>(10).onClose = ReopenWorkPage;
			SingletonBase<UIManager>.Instance.ClosePanel(GetType());
		};
		m_FoodButton.onButtonClick = (eventData, button) =>
		{
			PD.SetBuildType(BuildType.XiaoMi);
			SingletonBase<UIManager>.Instance.OpenPanel<ErrandPanel>(10).onClose = ReopenWorkPage;
			SingletonBase<UIManager>.Instance.ClosePanel(GetType());
		};
		m_IndustrialButton.onButtonClick = (eventData, button) =>
		{
			// These two buttons only show a tip.
			UITip.Tip("正在玩命研发中...");
		};
		m_BeautyButton.onButtonClick = (eventData, button) =>
		{
			UITip.Tip("正在玩命研发中...");
		};
		UIExtension.AddListener(m_TreasureBoxToggle, isOn =>
		{
			// Toggles report both on and off changes; only the change to on does anything.
			if (!isOn)
			{
				return;
			}
			UITip.Tip("正在玩命研发中...");
		});
		UIExtension.AddListener(m_VillaToggle, isOn =>
		{
			if (!isOn)
			{
				return;
			}
			SingletonBase<UIManager>.Instance.OpenPanel<HousePage>(10).onClose = ReopenWorkPage;
			SingletonBase<UIManager>.Instance.ClosePanel(GetType());
		});
		UIExtension.AddListener(m_CostumeToggle, isOn =>
		{
			if (!isOn)
			{
				return;
			}
			SingletonBase<UIManager>.Instance.OpenPanel<ClothPage>(10).onClose = ReopenWorkPage;
			SingletonBase<UIManager>.Instance.ClosePanel(GetType());
		});
		UIExtension.AddListener(m_BeautyToggle, isOn =>
		{
			if (!isOn)
			{
				return;
			}
			SingletonBase<UIManager>.Instance.OpenPanel<BeautyPage>(10).onClose = ReopenWorkPage;
			SingletonBase<UIManager>.Instance.ClosePanel(GetType());
		});
		UIExtension.AddListener(m_FoodToggle, isOn =>
		{
			if (!isOn)
			{
				return;
			}
			SingletonBase<UIManager>.Instance.OpenPanel<FoodPage>(10).onClose = ReopenWorkPage;
			SingletonBase<UIManager>.Instance.ClosePanel(GetType());
		});
		UIExtension.AddListener(m_MenuToggle, isOn =>
		{
			if (!isOn)
			{
				return;
			}
			// MainPanel gets no onClose, so closing it does not bring this page back.
			SingletonBase<UIManager>.Instance.OpenPanel<MainPanel>(10);
			SingletonBase<UIManager>.Instance.ClosePanel(GetType());
		});
		// DayChange is subscribed here, so DaysLeft goes down only after listeners are added.
		MonoSingleton<EventCenterManager>.GetSingleton().AddListener(EventType.DayChange, UIforDayChange);
	}
	static void ReopenWorkPage()
	{
		// Reopens the page and spreads the bars over 0.6 seconds from where ShrinkPage in OnOpen
		// hid them.
		SingletonBase<UIManager>.Instance.OpenPanel<WorkPage>(7).SpreadPage(0.6f);
	}
	public override void OnUpdate()
	{
		if (LoadImage != null)
		{
			// With t set to deltaTime, each frame closes a small share of the gap; for example,
			// fill 0.2, target 0.5 and deltaTime 0.02 give 0.206.
			LoadImage.fillAmount = Mathf.Lerp(LoadImage.fillAmount, 1f - DaysLeft / ResidueDay, Time.deltaTime);
			// The Lerp only nears its target, so the fill restarts once it is within 0.01 of full.
			if (LoadImage.fillAmount >= 0.99f)
			{
				// Resets DaysLeft and the fill, which starts the next cycle.
				SetTime();
				Utils.PlayAudio(this, AudioName.金币获取1);
				LoadEffect.Play();
			}
		}
	}
	public override void SetLayer(int layer)
	{
		base.SetLayer(layer);
		for (int i = 0; i < m_EffectList.Length; i++)
		{
			Transform effectT = m_EffectList[i].transform;
			if (effectT.childCount > 0)
			{
				for (int j = 0; j < effectT.childCount; j++)
				{
					// Only direct children get the order, which matches the panel's layer.
					effectT.GetChild(j).GetComponent<Renderer>().sortingOrder = layer;
				}
			}
			m_EffectList[i].GetComponent<Renderer>().sortingOrder = layer;
		}
		for (int i = 0; i < m_Effects.Count; i++)
		{
			Transform effectT = m_Effects[i].transform;
			if (effectT.childCount > 0)
			{
				for (int j = 0; j < effectT.childCount; j++)
				{
					effectT.GetChild(j).GetComponent<Renderer>().sortingOrder = layer;
				}
			}
			m_Effects[i].GetComponent<Renderer>().sortingOrder = layer;
		}
	}
	public void LoadingEffect()
	{
		if (PD.CurrentWorkID != 0)
		{
			// WorkBuildType starts at 1; for example, 2 selects index 1.
			int buildIndex = Work.Instance[PD.CurrentWorkID].WorkBuildType - 1;
			for (int i = 0; i < m_Fills.Count; i++)
			{
				if (i == buildIndex)
				{
					LoadImage = m_Fills[i];
					LoadEffect = m_Effects[i];
					LoadImage.fillAmount = 0f;
					LoadImage.transform.parent.gameObject.SetActive(true);
					// Scrolls the map to the chosen building.
					m_WorkMap.anchoredPosition = new Vector2(ViweX[i], m_WorkMap.anchoredPosition.y);
				}
				else
				{
					m_Fills[i].transform.parent.gameObject.SetActive(false);
				}
			}
			return;
		}
		// With no job the map sits at the first X and every fill is hidden.
		m_WorkMap.anchoredPosition = new Vector2(ViweX[0], m_WorkMap.anchoredPosition.y);
		for (int i = 0; i < m_Fills.Count; i++)
		{
			m_Fills[i].transform.parent.gameObject.SetActive(false);
		}
		LoadImage = null;
	}
	public void ChangeMinHeard(string IconName)
	{
		// The sprite is fetched once and set on every head image.
		Sprite headSprite = MonoSingleton<AtlasMenager>.GetSingleton().GetSprite(SpriteAtlaType.MiniHeadAtlas, IconName);
		for (int i = 0; i < m_Heards.Count; i++)
		{
			m_Heards[i].sprite = headSprite;
		}
	}
	public void SpreadPage(float durationTime = 0.6f)
	{
		MonoSingleton<CanvasManager>.GetSingleton().GetUnsafeAreaHeight();
		// The top bar goes to the adapter's Y after GetUnsafeAreaHeight, not to 0, while the bottom bar goes
		// to 0.
		m_TopBar.DOAnchorPosY(m_TopBar.GetComponent<UI_Adapter>().Y, durationTime);
		m_BottomBar.DOAnchorPosY(0f, durationTime);
	}
	public void ShrinkPage(float durationTime = 0.6f)
	{
		// Moves the top bar up by its own height and the bottom bar down by its own height.
		m_TopBar.DOAnchorPosY(m_TopBar.rect.height, durationTime);
		m_BottomBar.DOAnchorPosY(-m_BottomBar.rect.height, durationTime);
	}
}
