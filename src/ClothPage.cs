/*
 * Lists every outfit as a pooled ClothItem and keeps the worn one at the top. Init creates the
 * items once and records each one's original position; RefreshUi then reorders them and rebuilds
 * idLis and CheckIDs from the new child order, which ClothChoosePanel copies to step through
 * outfits in the same order. RefreshUi runs at init, on each open and when ClothChoosePanel
 * closes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ClothPage : UIPanel
{

    [SerializeField]
    protected UnityEngine.RectTransform m_CloseRect;

    [SerializeField]
    protected UnityEngine.RectTransform m_TopBar;

    [SerializeField]
    protected RectTransform Content;

    [SerializeField]
    private UnityEngine.ParticleSystem[] m_EffectList;

    [SerializeField]
    private ScrollRect m_ScrollRect;

    private PlayerData PD;
    private Dictionary<int, ClothesRow> DicClothes = new Dictionary<int, ClothesRow>();

    /// <summary>
    /// Keyed by each row's Index, which must be unique or Add throws during Init.
    /// </summary>
    private Dictionary<int, ClothItem> ClothItems = new Dictionary<int, ClothItem>();

    private int StartNum;

    private Vector2 ReSetVect;
    /// <summary>
    /// Maps an outfit ID to its position in the current child order.
    /// </summary>
    public Dictionary<int, int> CheckIDs = new Dictionary<int, int>();
    public List<int> idLis;
    private RectTransform rc;
    private float moveY = 0;

    protected override void OnInit()
    {
        base.OnInit();
        PD = MonoSingleton<DataManager>.GetSingleton().PlayerData;
        Init();
        //读取完成，打开界面
        rc = Misc.findChild(this.transform, "BackGround").GetComponent<RectTransform>();
        moveY = rc.anchoredPosition.y - MonoSingleton<CanvasManager>.GetSingleton().GetUnsafeAreaHeight() / 2;
        RefreshUi();
    }


    protected override void OnOpen()
    {
        base.OnOpen();
        //播放粒子特效
        for (int i = 0; i < m_EffectList.Length; i++)
        {
            m_EffectList[i].gameObject.SetActive(true);
            m_EffectList[i].Play();
        }

        RefreshUi();
        var vect = m_ScrollRect.content.anchoredPosition;
        // Places the scroll content's y at minus the viewport height on each open.
        vect.y = -m_ScrollRect.viewport.rect.height;
        m_ScrollRect.content.anchoredPosition = vect;
    }
    



    private void Init()
    {
        idLis = new List<int>();
        DicClothes = Clothes.Instance.GetAllRows();
     
        foreach (var item in DicClothes)
        {
            ClothItem c = MonoSingleton<GameObjectPool>.GetSingleton().Get("Prefabs/UIPrefabs/ClothItem", Content.transform).GetComponent<ClothItem>();
            c.BindingItem(item.Value);
            c.SetIndex(StartNum);
            c.SetBeforeIndex(StartNum);
            ClothItems.Add(item.Value.Index,c);
            StartNum += 1;
        }
        // The reset position keeps the content's x as built and sets y to 0.
        this.ReSetVect = new Vector2(Content.anchoredPosition.x, 0);
    }
    public void RefreshUi()
    {
        Content.anchoredPosition = ReSetVect;
        // Items are moved in ClothItems order: with A, B, C created in that order and C worn, A
        // returns to 0, B to 1, then C moves first, giving C, A, B.
        foreach (var item in ClothItems)
        {
            if (PD.CurrentClothesID == item.Key)
            {
                item.Value.ShowBT();
            }
            else
            {
                item.Value.HideBT();
            }
        }
        idLis.Clear();


        // StartNum is reused here as a position counter, so it restarts at 0 before the children
        // are walked.
        StartNum = 0;
        CheckIDs.Clear();

        // Positions come from the actual child order, so with C, A, B idLis holds the IDs of C, A,
        // B and CheckIDs maps them to 0, 1, 2.
        for (int i = 0; i < Content.transform.childCount; i++)
        {
            ClothItem c = Content.transform.GetChild(i).GetComponent<ClothItem>();
            idLis.Add(c.GetClothesID());
            c.SetIndex(StartNum);
            CheckIDs.Add(c.GetClothesID(),StartNum);
            StartNum += 1;

        }

    }


    protected override void OnClose()
    {
        base.OnClose();
        for (int i = 0; i < m_EffectList.Length; i++)
        {

            m_EffectList[i].gameObject.SetActive(false);
        }

    }

    public override void SetLayer(int layer)
    {
        base.SetLayer(layer);
        //设置渲染层级
        for (int i = 0; i < m_EffectList.Length; i++)
        {
            if (m_EffectList[i].transform.childCount > 0)
            {
                for (int h = 0; h < m_EffectList[i].transform.childCount; h++)
                {
                    // Effects here take the panel layer itself rather than one above it.
                    m_EffectList[i].transform.GetChild(h).GetComponent<Renderer>().sortingOrder = layer;
                }
            }
            m_EffectList[i].GetComponent<Renderer>().sortingOrder = layer;
        }
    }


    protected override void OpenTween()
    {
        base.OpenTween();
        //打开界面执行动画

        m_CloseRect.anchoredPosition = new Vector2(-m_CloseRect.rect.width, m_CloseRect.anchoredPosition.y);
        m_TopBar.anchoredPosition = new Vector2(m_TopBar.anchoredPosition.x, m_TopBar.rect.height);

        rc.DOAnchorPosY(moveY, 0.4f);
        m_TopBar.DOAnchorPosY(m_TopBar.GetComponent<UI_Adapter>().Y, 0.4f);
        m_CloseRect.DOAnchorPosX(0, 0.4f);
    }

}
