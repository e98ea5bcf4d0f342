/*
 * Lists the jobs of the player's current building as pooled ErrandItem entries, split by IsByWork
 * into two dictionaries keyed by job Index. Opening rebuilds the entries, marks the jobs the
 * player holds as finished and moves them to the top, resets the scroll position and starts the
 * effects. Closing calls WorkPage.LoadingEffect, returns active entries to the pool and hides the
 * effects. RefreshUi is public and can run again without rebuilding.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class ErrandPanel : UIPanel
{
    /// <summary>
    /// Entries whose row has IsByWork 1, keyed by Index and matched against the single
    /// CurrentWorkID.
    /// </summary>
    Dictionary<int, ErrandItem> WorkErrandItems= new Dictionary<int, ErrandItem> ();
    /// <summary>
    /// All other entries, matched against the CurrentByWorkID list.
    /// </summary>
    Dictionary<int, ErrandItem> ByWorkErrandItems = new Dictionary<int, ErrandItem>();
    /// <summary>
    /// Entries to mark as finished in the current refresh; the list is cleared at the start of each
    /// RefreshUi.
    /// </summary>
    List<ErrandItem> FirstEI=new List<ErrandItem>();

    [SerializeField]
    protected RectTransform m_CloseRect;
    [SerializeField]
    protected RectTransform m_TopBar;
    [SerializeField]
    private Transform Content;
    [SerializeField]
    private Text Title;
    [SerializeField]
    private ScrollRect m_ScrollRect;
    private RectTransform rc;
    private float moveY;
    private PlayerData PD;
    /// <summary>
    /// Running position handed to each entry, so that TriggerState can put entries back in creation
    /// order.
    /// </summary>
    private int StartIndex;
    [SerializeField] private ParticleSystem[] m_EffectList;

    protected override void OnInit()
    {
        base.OnInit();
        PD = DataManager.GetSingleton().PlayerData;
        rc = Misc.findChild(transform, "BackGround").GetComponent<RectTransform>();
        // Target Y for the background tween: its resting Y minus half of GetUnsafeAreaHeight(). For example,
        // with 0 and 200 it is -100.
        moveY = rc.anchoredPosition.y - CanvasManager.GetSingleton().GetUnsafeAreaHeight() / 2f;
    }
    protected override void OnOpen()
    {
        base.OnOpen();
        Init();
        RefreshUi();
        Vector2 posv=m_ScrollRect.content.anchoredPosition;
        // Sets the content's Y to minus the viewport height; for example, an 800-high viewport
        // gives -800.
        posv.y = -m_ScrollRect.viewport.rect.height;
        m_ScrollRect.content.anchoredPosition = posv;
        for (int i = 0; i < m_EffectList.Length; i++)
        {
            m_EffectList[i].gameObject.SetActive(true);
            m_EffectList[i].Play();
        }
    }

    void Init()
    {
        StartIndex = 0;
        WorkErrandItems.Clear();
        ByWorkErrandItems.Clear();
        foreach(var item in PD.AllWorkDic.Keys)
        {
            // Only the work list keyed by the current buildType is shown, and its buildName
            // becomes the title.
            if (item == (int)PD.buildType)
            {         
                Title.text = PD.buildName;
                for(int i=0;i< PD.AllWorkDic[item].Count; i++)
                {
                    ErrandItem EI = GameObjectPool.GetSingleton().Get("Prefabs/UIPrefabs/ErrandItem", Content).GetComponent<ErrandItem>();
                    EI.BindingItem(PD.AllWorkDic[item][i], StartIndex);
                    StartIndex++;
                    EI.transform.SetAsLastSibling();
                    if (PD.AllWorkDic[item][i].IsByWork == 1)
                    {
                        // Dictionary.Add throws if two rows in the list share an Index.
                        WorkErrandItems.Add(PD.AllWorkDic[item][i].Index, EI);
                    }
                    else
                    {
                        ByWorkErrandItems.Add(PD.AllWorkDic[item][i].Index, EI);
                    }
                }
            }
        }

    }
    public void RefreshUi()
    {
        FirstEI.Clear();
        foreach (KeyValuePair<int, ErrandItem> parentItem in ByWorkErrandItems)
        {
            parentItem.Value.TriggerState();
            if (PD.CurrentByWorkID.Count > 0)
            {
                for (int j = 0; j < PD.CurrentByWorkID.Count; j++)
                {
                    if (parentItem.Key == PD.CurrentByWorkID[j])
                    {
                        FirstEI.Add(parentItem.Value);
                    }
                }
            }
        }
        // The main job matching CurrentWorkID is collected without being reset, and every other
        // main entry returns to its own position.
        foreach (KeyValuePair<int, ErrandItem> parentItem in WorkErrandItems)
        {
            if (parentItem.Key == PD.CurrentWorkID)
            {
                FirstEI.Add(parentItem.Value);
            }
            else
            {
                parentItem.Value.TriggerState();
            }
        }
        // Each FinishState moves an entry to the top, so the last one collected ends up first:
        // FirstEI [side A, side B, main] gives a list that starts with main, side B, side A.
        for (int i=0;i<FirstEI.Count;i++)
        {
            FirstEI[i].FinishState();
        }
    }

    protected override void OpenTween()
    {
        base.OpenTween();
        m_CloseRect.anchoredPosition = new Vector2(-m_CloseRect.rect.width, m_CloseRect.anchoredPosition.y);
        m_TopBar.anchoredPosition = new Vector2(m_TopBar.anchoredPosition.x, m_TopBar.rect.height);
        // The background slides to moveY, which is computed once in OnInit.
        rc.DOAnchorPosY(moveY, 0.4f);
        m_TopBar.DOAnchorPosY(m_TopBar.GetComponent<UI_Adapter>().Y, 0.4f);
        m_CloseRect.DOAnchorPosX(0, 0.4f);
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
                    // Effects here sort at the layer itself, not one above it as on the food
                    // pages.
                    m_EffectList[i].transform.GetChild(j).GetComponent<Renderer>().sortingOrder = layer;
                }
            }
            m_EffectList[i].GetComponent<Renderer>().sortingOrder = layer;
        }
    }

    protected override void OnClose()
    {
        UIManager.Instance.GetScript<WorkPage>().LoadingEffect();
        for (int i = 0; i < Content.childCount; i++)
        {
            // Only active children are released; inactive ones under Content are left in place.
            if (Content.GetChild(i).gameObject.activeSelf == true)
            {
                GameObjectPool.GetSingleton().Release(Content.GetChild(i).gameObject);
            }
        }
        for (int i = 0; i < m_EffectList.Length; i++)
        {
            m_EffectList[i].gameObject.SetActive(false);
        }
    }
}
