/*
 * Builds a grid of portrait slots, one per table row padded up to a multiple of three, and fills
 * it on init and on each open: owned rows first, then locked rows, then placeholders. Slots are
 * pooled BeautyItems created once in CreatView and reused, and PD.DicRedFaces, keyed by the row
 * key as a string, decides which rows are owned. Opening also starts the particle effects and main
 * music and slides the background, top bar and close button in; closing hides the effects and
 * switches the music back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BeautyPage:UIPanel
{

    [SerializeField]
    protected UnityEngine.RectTransform m_CloseRect;

    [SerializeField]
    protected UnityEngine.RectTransform m_TopBar;

    [SerializeField]
    private UnityEngine.ParticleSystem[] m_EffectList;

    [SerializeField]
    private ScrollRect m_ScrollRect;

    [SerializeField]
    private Transform m_Frame;

    private Dictionary<int, RedFaceRow> CopyDicRedFaceRow = new Dictionary<int, RedFaceRow>();

    private Dictionary<int, RedFaceRow> CurrentRedFaces;

    private List<BeautyItem> RedFaceItems;

    private PlayerData PD;

    /// <summary>
    /// Rows the player does not own, rebuilt on each refresh in CurrentRedFaces enumeration order.
    /// </summary>
    private List<RedFaceRow> blockList = new List<RedFaceRow>();
    private RectTransform rc;
    private float moveY = 0;



    protected override void OnInit()
    {
        // CreatView must run before RedFaceDataOpen, since it sets PD, the counts and the slot
        // list that the refresh reads.
        CreatView();
        ButtonAdd();
        rc = Misc.findChild(this.transform, "BackGround").GetComponent<RectTransform>();
        // The background tweens to this y on open: its authored y minus half of GetUnsafeAreaHeight().
        moveY = rc.anchoredPosition.y - MonoSingleton<CanvasManager>.GetSingleton().GetUnsafeAreaHeight()/2;
        RedFaceDataOpen();
    }


    private void ButtonAdd()
    {


    }

    private void CreatView()
    {
        PD = MonoSingleton<DataManager>.GetSingleton().PlayerData;

        CurrentRedFaces = new Dictionary<int, RedFaceRow>();

        CurrentRedFaces = RedFace.Instance.GetAllRows();

        RedFaceCount = CurrentRedFaces.Count;

        // Pads the slot count up to whole rows of three: with 7 rows, 7 % 3 = 1, yu becomes 2 and
        // TrageCount 9, leaving slots 7 and 8 as placeholders.
        yu = RedFaceCount % 3;

        yu = 3 - yu;

        TrageCount = RedFaceCount + yu;



        RedFaceItems = new List<BeautyItem>();

        for (int i = 0; i < TrageCount; i++)
        {
            // Slots are taken from the pool under m_Frame once here and reused on every refresh.
            RedFaceItems.Add(MonoSingleton<GameObjectPool>.GetSingleton().Get("Prefabs/UIPrefabs/BeautyItem", m_Frame).GetComponent<BeautyItem>());
            
        }

    }




    protected override void OnOpen()
    {
        base.OnOpen();
        //播放音效和粒子特效

        for (int i = 0; i < m_EffectList.Length; i++)
        {
            m_EffectList[i].gameObject.SetActive(true);
            m_EffectList[i].Play();
        }

        // Refreshing on each open picks up rows the player gained since the page was last shown.
        RedFaceDataOpen();

        Utils.PlayMainAudio(this, AudioName.红颜界面);
    }


    private int yu; 
    private int RedFaceCount ;

    private int TrageCount;
    void RedFaceDataOpen()
    {


        //判断如果头像不能满行显示，先把最后的三位显示
        if (yu != 0)
        {
            for (int i = RedFaceCount; i < TrageCount; i++)
            {
                RedFaceItems[i].QiDaiState();
            }
        }

        // With 10 rows and 4 owned, blockCount is 6: slots 4 to 9 get the locked rows in blockList
        // order and slots 0 to 3 the owned ones.
        int blockCount = RedFaceCount - PD.DicRedFaces.Count;
        int CurrentIndex = 0;
        if (blockCount != 0)
        {
            blockList.Clear();
            foreach (var item in CurrentRedFaces)
            {
                // Owned faces are keyed by the row key as a string, so the int key is converted
                // before the lookup.
                if (!PD.DicRedFaces.ContainsKey(item.Key.ToString()))
                {
                    blockList.Add(item.Value);
                }
            }
            for (int i = PD.DicRedFaces.Count; i < RedFaceCount; i++)
            {
                RedFaceItems[i].BlockState(blockList[CurrentIndex]);
                CurrentIndex += 1;
            }
        }

        // Owned rows fill slots from the front in PD.DicRedFaces order, each looked up back in the
        // table by parsing its string key.
        CurrentIndex = 0;
        foreach (var item in PD.DicRedFaces)
        {
            RedFaceItems[CurrentIndex].Binding(CurrentRedFaces[int.Parse(item.Key)]);
            CurrentIndex += 1;
        }
        
    }


    protected override void OnClose()
    {
        base.OnClose();
        for (int i = 0; i < m_EffectList.Length; i++)
        {

            m_EffectList[i].gameObject.SetActive(false);
        }

        Utils.PlayMainAudio(this, AudioName.工作界面);
    }

    public override void SetLayer(int layer)
    {
        base.SetLayer(layer);
        //设置渲染层级
        for (int i = 0; i < m_EffectList.Length; i++)
        {
            // Effects and their direct children are set one above the panel layer, so with layer
            // 13 their renderers get 14; each child must carry a Renderer.
            if (m_EffectList[i].transform.childCount > 0)
            {
                for (int h = 0; h < m_EffectList[i].transform.childCount; h++)
                {
                    m_EffectList[i].transform.GetChild(h).GetComponent<Renderer>().sortingOrder = layer + 1;
                }
            }
            m_EffectList[i].GetComponent<Renderer>().sortingOrder = layer + 1;
        }
    }


   protected override void OpenTween()
    {
        base.OpenTween();
        //打开界面执行动画

        m_CloseRect.anchoredPosition = new Vector2(-m_CloseRect.rect.width, m_CloseRect.anchoredPosition.y);
        // The top bar starts one bar height up and the close button one width to the left, then
        // the background slides to moveY, the top bar to the y on its UI_Adapter and the close
        // button to x 0, all over 0.4 s.
        m_TopBar.anchoredPosition = new Vector2(m_TopBar.anchoredPosition.x, m_TopBar.rect.height);
        rc.DOAnchorPosY(moveY, 0.4f);
        m_TopBar.DOAnchorPosY(m_TopBar.GetComponent<UI_Adapter>().Y, 0.4f);
        m_CloseRect.DOAnchorPosX(0, 0.4f);
    }


}
