/*
 * Builds a scrollable list of houses from HouseManager's data and shows it with slide-in
 * animations. RefreUIData runs on init and on every open: Release first destroys every child of
 * Content, then one pooled HouseItem is spawned per house, and the player's current house gets its
 * button and is moved to the top. After the rebuild, houseDataTmp records the rows in their final
 * on-screen order. Init must run before OpenTween, because OpenTween uses the background and
 * target y that Init caches.
 */
using DG.Tweening;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HousePage : UIPanel
{
    /// <summary>
    /// Assigned in OnInit, so it points at the panel that was initialised last.
    /// </summary>
    public static HousePage Instance;
    [SerializeField]
    protected RectTransform m_CloseRect;
    [SerializeField]
    protected RectTransform m_TopBar;
    [SerializeField]
    protected RectTransform Content;
    [SerializeField]
    private ParticleSystem[] m_EffectList;
    [SerializeField]
    private ScrollRect m_ScrollRect;

    private Dictionary<int, HouseRow> houseDataDic;


    /// <summary>
    /// Maps each sibling index under Content to that child's HR value; it is rebuilt on every
    /// refresh, so key 0 is whatever sits at the top.
    /// </summary>
    public Dictionary<int,HouseRow> houseDataTmp;

    private Dictionary<int, HouseItem> houseItemDic;
    private List<HouseRow> houseRowList;
    private List<GameObject> houseItemList;
    /// <summary>
    /// Content's authored x with y forced to 0; each refresh moves Content back here.
    /// </summary>
    private Vector2 oldPosition;
    RectTransform rc;

    /// <summary>
    /// Target y for the background tween: its authored y minus half the unsafe-area height, e.g.
    /// 100 - 80/2 = 60.
    /// </summary>
    float moveY;
    protected override void OnInit()
    {//初始化

        base.OnInit();
		Instance = this;
        Init();
        RefreUIData();

    }

    void Init() {
        oldPosition = new Vector2(Content.anchoredPosition.x,0);
        rc = Misc.findChild(transform, "BackGround").GetComponent<RectTransform>();
        moveY = rc.anchoredPosition.y - MonoSingleton<CanvasManager>.GetSingleton().GetUnsafeAreaHeight() / 2f;
    }


    protected override void OnOpen()
    {
        base.OnOpen();
        foreach (var item in m_EffectList)
        {
            item.gameObject.SetActive(true);
            item.Play();
        }
        RefreUIData();
        Vector2 c = m_ScrollRect.content.anchoredPosition;
        // Sets content y to minus the viewport height, e.g. -900 for a 900-high viewport; this
        // runs after RefreUIData, so it replaces the reset done there.
        c.y = -m_ScrollRect.viewport.rect.height ;
        m_ScrollRect.content.anchoredPosition =c;
    }

    public void RefreUIData() 
    {
        // Children must be gone at once, because the sibling loop below counts Content's children;
        // deferred destruction would leave old items in houseDataTmp.
        Release();

        Content.anchoredPosition = oldPosition;

        houseDataDic = MonoSingleton<HouseManager>.GetSingleton().GetAllHoseData();

        houseItemDic = new Dictionary<int, HouseItem>();
        houseRowList = new List<HouseRow>();
        houseItemList = new List<GameObject>();
             
        houseDataTmp = new Dictionary<int, HouseRow>();

        foreach (var item in houseDataDic)
        {
            GameObject houseObject = MonoSingleton<GameObjectPool>.GetSingleton().Get("Prefabs/UIPrefabs/HouseItem", Content);
            houseItemList.Add(houseObject);
            houseRowList.Add(item.Value);
            HouseItem houseItem = houseObject.GetComponent<HouseItem>();
            houseItemDic.Add(item.Key, houseItem);

            ///调用显示方法
            houseItem.Show(item.Value, houseDataDic.Count,item.Key);

            // Only the entry whose key equals CurrentHouseID shows its button and moves to first
            // sibling; every other entry hides it.
            if (MonoSingleton<DataManager>.GetSingleton().PlayerData.CurrentHouseID == item.Key)
            {
                houseItem.ShowBT();
                houseObject.transform.SetAsFirstSibling();
            }
            else 
            {
                houseItem.HideBt();
            }

        }

        ///排序初始化

        if (Content.transform.childCount > 0)
        {
            // Reads the children back in sibling order, so the current house, if present, is key 0
            // and the others follow in dictionary order.
            for (int i = 0; i < Content.transform.childCount; i++)
            {
                houseDataTmp.Add(i, Content.transform.GetChild(i).GetComponent<HouseItem>().HR);
            }
        }
    }

    /// <summary>
    /// Keeps destroying child 0 until Content is empty, which removes any object under Content, not
    /// only house items.
    /// </summary>
    public void Release() {

        while (Content.transform.childCount > 0)
        {
            DestroyImmediate(Content.transform.GetChild(0).gameObject);
        }
    }
    protected override void OnClose()
    {//关闭执行的
        base.OnClose();
        foreach (var item in m_EffectList)
        {
            item.gameObject.SetActive(false);
        }
    }

    public override void SetLayer(int layer)
    {
        base.SetLayer(layer);
        foreach (var item in m_EffectList)
        {
            // Only the effect's direct children and the effect itself get the layer as their
            // sorting order, so the particles draw at the panel's layer.
            if (item.transform.childCount > 0)
            {
                for (int i = 0; i < item.transform.childCount; i++)
                {
                    item.transform.GetChild(i).GetComponent<Renderer>().sortingOrder = layer;
                }
            }
            item.GetComponent<Renderer>().sortingOrder = layer;
        }
    }
    protected override void OpenTween()
    {
        base.OpenTween();
        // The close button starts one width to the left and the top bar one height up; both then
        // tween back over 0.4 seconds.
        m_CloseRect.anchoredPosition = new Vector2(-m_CloseRect.rect.width, m_CloseRect.anchoredPosition.y);
        m_TopBar.anchoredPosition = new Vector2(m_TopBar.anchoredPosition.x,m_TopBar.rect.height);
        rc.DOAnchorPosY(moveY, 0.4f);
        m_TopBar.DOAnchorPosY(m_TopBar.GetComponent<UI_Adapter>().Y, 0.4f);

        m_CloseRect.DOAnchorPosX(0, 0.4f);
    }
}
