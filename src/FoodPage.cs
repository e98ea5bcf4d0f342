/*
 * Food list page. RefreUIData builds one FoodItem per entry of FoodManager's data, flags the
 * player's current food and moves it to the top, then records the rows in displayed order in
 * foodDataTmp. The static Instance lets DiningTablePage read that order for paging and trigger a
 * rebuild when it closes. Rebuilds run on init, on every opening, and from DiningTablePage.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class FoodPage : UIPanel
{
    /// <summary>
    /// Every food row returned by FoodManager, under the keys that data provides.
    /// </summary>
    public Dictionary<int, FoodRow> foodDataDic;
    /// <summary>
    /// Maps display position (0 for the top entry) to row; DiningTablePage's curIndex indexes into
    /// it.
    /// </summary>
    public Dictionary<int, FoodRow> foodDataTmp;

    [SerializeField]
    protected RectTransform m_CloseRect;
    [SerializeField]
    protected RectTransform m_TopBar;
    [SerializeField]
    protected RectTransform Content;
    [SerializeField] private ParticleSystem[] m_EffectList;
    private Vector2 oldPosition;

    [SerializeField]
    private ScrollRect m_ScrollRect;

    List<GameObject> foodItemList;
    Dictionary<int, FoodItem> foodItemDic;
    public static FoodPage Instance;
    private RectTransform rc;
    private float moveY;
    protected override void OnInit()
    {
        base.OnInit();
        Instance = this;
        // Keeps the content's starting X with Y set to 0; this position is restored before each
        // rebuild.
        oldPosition = new Vector2(Content.anchoredPosition.x, 0);
        //刷新UI数据的方法
        RefreUIData();
        rc = Misc.findChild(transform, "BackGround").GetComponent<RectTransform>();
        moveY = rc.anchoredPosition.y - CanvasManager.GetSingleton().GetUnsafeAreaHeight() / 2f;
    }
    protected override void OnOpen()
    {
        base.OnOpen();
        for (int i = 0; i < m_EffectList.Length; i++)
        {
            m_EffectList[i].gameObject.SetActive(true);
            m_EffectList[i].Play();
        }
        RefreUIData();
        Vector2 posv = m_ScrollRect.content.anchoredPosition;
        posv.y = -m_ScrollRect.viewport.rect.height;
        // After the rebuild has reset Content to oldPosition, the scroll content's Y is set to
        // minus the viewport height.
        m_ScrollRect.content.anchoredPosition = posv;
    }
    /// <summary>
    /// View层刷新数据方法
    /// </summary>
    public void RefreUIData()
    {
        Release();
        Content.anchoredPosition = oldPosition;
        foodDataDic = FoodManager.GetSingleton().GetAllFoodData();
        foodItemList = new List<GameObject>();
        foodItemDic = new Dictionary<int, FoodItem>();
        foodDataTmp = new Dictionary<int, FoodRow>();
        foreach (KeyValuePair<int, FoodRow> item in foodDataDic)
        {
            var foodObject = GameObjectPool.GetSingleton().Get("Prefabs/UIPrefabs/FoodItem", Content);
            foodItemList.Add(foodObject);
            FoodItem foodItem = foodObject.GetComponent<FoodItem>();
            foodItemDic.Add(item.Key, foodItem);
            foodItem.Show(item.Value, foodDataDic.Count);
            if(DataManager.GetSingleton().PlayerData.CurrentFoodID == item.Key)
            {
                foodItem.ShowBT();
                // Moving the current food to the first sibling puts it, when present, at position
                // 0 of foodDataTmp.
                foodObject.transform.SetAsFirstSibling();
            }
            else
            {
                foodItem.HideBT();
            }
        }
        //foodDataTmp是当前字典排序过后的数据
        if (Content.transform.childCount > 0)
        {
            // For example, data A, B, C with B current gives children B, A, C and foodDataTmp
            // {0:B, 1:A, 2:C}.
            for (int j = 0; j < Content.transform.childCount; j++)
            {
                foodDataTmp.Add(j, Content.transform.GetChild(j).GetComponent<FoodItem>().FR);
            }
        }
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
                    m_EffectList[i].transform.GetChild(j).GetComponent<Renderer>().sortingOrder = layer + 1;
                }
            }
            m_EffectList[i].GetComponent<Renderer>().sortingOrder = layer + 1;
        }
    }
    protected override void OpenTween()
    {
        base.OpenTween();
        m_CloseRect.anchoredPosition = new Vector2(-m_CloseRect.rect.width, m_CloseRect.anchoredPosition.y);
        m_TopBar.anchoredPosition = new Vector2(m_TopBar.anchoredPosition.x, m_TopBar.rect.height);
        rc.DOAnchorPosY(moveY, 0.4f);
        m_TopBar.DOAnchorPosY(m_TopBar.GetComponent<UI_Adapter>().Y, 0.4f);
        m_CloseRect.DOAnchorPosX(0, 0.4f);
    }
    public void Release()
    {
        while (Content.transform.childCount > 0)
        {
            // DestroyImmediate removes the child at once, so childCount drops on each pass;
            // Destroy is deferred to the end of the frame, and this loop would not end.
            DestroyImmediate(Content.transform.GetChild(0).gameObject);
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
}
