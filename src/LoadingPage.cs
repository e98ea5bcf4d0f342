/*
 * Loading screen whose start button either preloads the listed panels through UIManager or, when
 * m_IsFakeLoad is set, fills the bar over one second. Either path ends by invoking LoadCallback.
 * During a real load the AsyncLoad coroutine raises m_TargetProgress, while OnUpdate eases the bar
 * toward it each frame and moves the effect marker along the bar. The coroutine waits for OnUpdate
 * to land the bar exactly on the target, so the two must run together.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingPage : UIPanel
{
    public UnityEngine.Events.UnityAction<LoadingPage> LoadCallback { get; set; }
    [SerializeField]
    private Button m_StartGameButton;
    [SerializeField]
    private Image m_LoadingProgress;
    [SerializeField]
    private RectTransform m_ParentRect;
    [SerializeField]
    private RectTransform m_EffectRect;
    [SerializeField]
    private ParticleSystem[] m_EffectList;

    WaitForEndOfFrame m_EndFrame;
    /// <summary>
    /// Selects the tweened fill instead of the coroutine; while it is true, OnUpdate does nothing.
    /// </summary>
    bool m_IsFakeLoad;
    [SerializeField]
    private float m_TargetProgress;
    /// <summary>
    /// 预加载的UI列表
    /// </summary>
    private List<Func<UIBase>> m_LoadingList;
    protected override void OnInit()
    {
        if (m_EndFrame == null) { m_EndFrame = new WaitForEndOfFrame(); }
        // Built only once; AsyncLoad removes entries as it loads them.
        if (m_LoadingList == null)
        {
            // Each preload is wrapped in a delegate so it runs only when AsyncLoad calls it;
            // AsyncLoad takes entries from the end, so the last panel listed loads first and
            // MainPanel loads last.
            m_LoadingList = new List<Func<UIBase>>()
            {
               ()=>{ return SingletonBase<UIManager>.Instance.PreLoad<MainPanel>(); },
               () => { return SingletonBase<UIManager>.Instance.PreLoad<AccountBookPanel>(); },
              () => { return SingletonBase<UIManager>.Instance.PreLoad<LetterContentPanel>(); },
               () => { return SingletonBase<UIManager>.Instance.PreLoad<LetterPanel>(); },
               () => { return SingletonBase<UIManager>.Instance.PreLoad<TransitionPage>(); },
               () => { return SingletonBase<UIManager>.Instance.PreLoad<WorkConditionPanel>(); },
               () => { return SingletonBase<UIManager>.Instance.PreLoad<WorkPage>(); },
               () => { return SingletonBase<UIManager>.Instance.PreLoad<DiningTablePage>(); },
               () => { return SingletonBase<UIManager>.Instance.PreLoad<HouseChoosePanel>(); },
               () => { return SingletonBase<UIManager>.Instance.PreLoad<HousePage>(); },
               () => { return SingletonBase<UIManager>.Instance.PreLoad<BeautyPage>(); },
               () => { return SingletonBase<UIManager>.Instance.PreLoad<BeautyDetailPage>(); },
               () => { return SingletonBase<UIManager>.Instance.PreLoad<FoodPage>(); },
               () => { return SingletonBase<UIManager>.Instance.PreLoad<TreasurePanel>(); },
               () => { return SingletonBase<UIManager>.Instance.PreLoad<ClothPage>(); },
               () => { return SingletonBase<UIManager>.Instance.PreLoad<ClothChoosePanel>(); }
            };
        }
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        m_LoadingProgress.fillAmount = 0;
        m_TargetProgress = 0;
        foreach (var item in m_EffectList)
        {
            item.gameObject.SetActive(true);
            item.Play();
        }
        m_EffectRect.gameObject.SetActive(false);
        Utils.PlayMainAudio(this, AudioName.StartLoad);
    }
    protected override void OnClose()
    {
        base.OnClose();
        foreach (var item in m_EffectList)
        {
            item.gameObject.SetActive(false);
        }
    }

    protected override void AddListener()
    {
        m_StartGameButton.onClick.AddListener(() => 
        {
            Utils.PlayAudio(this, AudioName.点击音效);
            // Disabling the button stops a second press from starting another load.
            m_StartGameButton.interactable = false;
            m_EffectRect.gameObject.SetActive(true);
            if (!m_IsFakeLoad)
            {
                StartCoroutine(AsyncLoad());
            }
            else 
            {
                m_LoadingProgress.DOFillAmount(1,1).onComplete = () => 
                {
                    LoadCallback?.Invoke(this);
                };
            }
        });
    }
    IEnumerator AsyncLoad() 
    {
        // Each finished preload adds an equal share; with the 16 listed entries that is 0.0625 per
        // step.
        float progressValue = 1f / m_LoadingList.Count;
        while (m_LoadingList.Count > 0)
        {
            // Calls the last entry, yields its result, then counts the step and removes that
            // entry.
            yield return m_LoadingList[m_LoadingList.Count - 1]();
            m_TargetProgress += progressValue;
            m_LoadingList.RemoveAt(m_LoadingList.Count - 1);
        }
        // Setting exactly 1 absorbs rounding left over from the summed float steps.
        m_TargetProgress = 1;
        // Waits frame by frame until OnUpdate has snapped the fill onto the target, so the
        // callback only runs with a full bar.
        while (m_LoadingProgress.fillAmount != m_TargetProgress)
        {
            yield return m_EndFrame;
        }
        LoadCallback?.Invoke(this);
    }

    public override void OnUpdate()
    {
        if (m_IsFakeLoad)
        {
            return;
        }
        // Each frame closes 10% of the remaining gap, e.g. a fill of 0.5 toward 1 becomes 0.55.
        m_LoadingProgress.fillAmount = Mathf.Lerp(m_LoadingProgress.fillAmount,
            m_TargetProgress, 0.1f);
        // Within 0.05 of the target, or above it, the fill jumps onto the target; the lerp alone
        // would only approach it, and AsyncLoad's equality check would never end.
        if (m_LoadingProgress.fillAmount >= m_TargetProgress - 0.05f)
        {
            m_LoadingProgress.fillAmount = m_TargetProgress;
        }
        Vector2 v2 = m_EffectRect.anchoredPosition;
        // The marker's x is the bar width times the fill, e.g. 600 × 0.25 = 150; an empty bar puts
        // it at 0.
        v2.x = m_LoadingProgress.fillAmount == 0 ? 0 : m_ParentRect.rect.width * m_LoadingProgress.fillAmount;
        m_EffectRect.anchoredPosition = v2;
    }

    public override void SetLayer(int layer)
    {
        base.SetLayer(layer);
        for (int i = 0; i < m_EffectList.Length; i++)
        {
            // One above the panel's layer, so the effects draw over the panel.
            m_EffectList[i]. GetComponent<Renderer>().sortingOrder = layer + 1;
        }
    }

    protected override void CloseTween()
    {
        // Fades out over 0.5 seconds, blocking input at once.
        m_CanvasGroup.DOFade(0, 0.5f);
        m_CanvasGroup.interactable = false;
        m_CanvasGroup.blocksRaycasts = false;
    }
}
