/*
 * Shows one companion: a pooled role model, the name, an affection-level icon with a progress bar,
 * a list of gift slots, and a speech bubble fed by the SendGiftSay event. Binding swaps in the
 * role and rebuilds the gift list before it calls RefreshUI. RefreshUI therefore relies on an
 * earlier Binding call having set CurrentRFR and redFaceData. SetLayer stacks the effects, the
 * role canvas and the UI canvas in a fixed sorting order.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BeautyDetailPage : UIPanel
{
    [SerializeField]
    protected RectTransform m_CloseRect;
    [SerializeField]
    protected RectTransform m_TopBar;
    [SerializeField]
    List<ParticleSystem> m_EffectList;
    [SerializeField]
    private Canvas m_UICanvas;
    [SerializeField]
    private Canvas m_RoleCnavas;

    [SerializeField]
    Text m_NameLabel;

    [SerializeField]
    Text m_DetailLabel;

    [SerializeField]
    Image m_Fill;

    [SerializeField]
    Text m_ValueLabel;

    [SerializeField]
    Image GoodFeelingState_1;

    [SerializeField]
    private Transform Content;
    [SerializeField]
    private GameObject DialogBox;
    [SerializeField]
    private Text DialogContent;

    [SerializeField]
    private Transform m_Show;

    private RedFaceRow CurrentRFR;

    List<GirftItem> girftItems = new List<GirftItem>();

    PlayerData PD;
    PlayerData.RedFaceData redFaceData;
    protected override void OnInit()
    {
        base.OnInit();
        PD = MonoSingleton<DataManager>.GetSingleton().PlayerData;
        MonoSingleton<EventCenterManager>.GetSingleton().AddListener<string>(EventType.SendGiftSay, SayEvent);
    }

    private void CreatInit()
    {
        girftItems.Clear();
        // The first slot is bound with 99999 and placed first. The rest follow in RedFaceNendGift
        // order, so three gifts give four items.
        var item = MonoSingleton<GameObjectPool>.GetSingleton().Get("Prefabs/UIPrefabs/GirftItem", Content).GetComponent<GirftItem>();
        girftItems.Add(item);
        item.Binding(99999, CurrentRFR.Index);
        item.transform.SetAsFirstSibling();
        for (int i = 0; i < CurrentRFR.RedFaceNendGift.Length; i++)
        {
            var item2 = MonoSingleton<GameObjectPool>.GetSingleton().Get("Prefabs/UIPrefabs/GirftItem", Content).GetComponent<GirftItem>();
            girftItems.Add(item2);
            item2.Binding(CurrentRFR.RedFaceNendGift[i], CurrentRFR.Index);
            item2.transform.SetAsLastSibling();
        }
    }

    RoleController rt;
    public float RoleHeight {
        get
        {
            if (rt != null)
            {
                return rt.RoleHeight + 150;
            }
            else
            {
                // Without a role, this falls back to a quarter of the screen height. The integer
                // division runs first, so a 1081-pixel screen gives 540 and then 270.
                return Screen.height / 2 / 2f;
            }
        }
    }

    public void Binding(RedFaceRow redFaceRow) 
    {
        CurrentRFR = redFaceRow;
        redFaceData = PD.GetRedFaceData(CurrentRFR.Index.ToString());
        if (rt != null)
        {
            // The previous role is released to the pool before the new one is fetched from the
            // path built from RedFaceIcon[1].
            MonoSingleton<GameObjectPool>.GetSingleton().Release(rt.gameObject);
        }

        rt = MonoSingleton<GameObjectPool>.GetSingleton().Get("Prefabs/Beauty_ShowRoles/" + redFaceRow.RedFaceIcon[1], m_Show.transform).GetComponent<RoleController>();
        Utils.ResetLocalPosition(rt.transform);
        CreatInit();
        RefreshUI();
    }

    public void RefreshUI() 
    {
        m_NameLabel.text = CurrentRFR.RedFaceName;

        GoodFeelingState_1.sprite = MonoSingleton<AtlasMenager>.GetSingleton().GetSprite(SpriteAtlaType.FellingState, ((FeelingStateType)redFaceData.Level).ToString());
        // A threshold of 9999 at the current level replaces the progress with fixed text and a
        // full bar. Otherwise, 30 experience against a threshold of 120 shows "30/120" and fills a
        // quarter of the bar.
        if (CurrentRFR.RedFaceExperience[redFaceData.Level][0] == 9999) {
            m_ValueLabel.text = "长相厮守";
            m_Fill.fillAmount = 1;
        }
        else {
            m_ValueLabel.text = redFaceData.Experience + "/" + CurrentRFR.RedFaceExperience[redFaceData.Level][0];
            m_Fill.fillAmount = (float)redFaceData.Experience / CurrentRFR.RedFaceExperience[redFaceData.Level][0];
        }
    }

    private void SayEvent(string SayStr) 
    {
        // A message that arrives while the bubble is visible is dropped, not queued. The bubble
        // types the text over one second and hides itself after Utils.Delay with 8.
        if (!DialogBox.activeInHierarchy) 
        {
            DialogContent.text = "";
            DialogBox.SetActive(true);
            DialogContent.DOText(SayStr, 1);
            Utils.Delay(this, 8, () => DialogBox.SetActive(false));
        }
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        m_EffectList[0].gameObject.SetActive(true);
        m_EffectList[0].Play();
        DialogBox.SetActive(false);
    }

    protected override void OnClose()
    {
        m_EffectList[0].Stop();
        m_EffectList[0].gameObject.SetActive(false);
        for (int i = 0; i < Content.childCount; i++)
        {
            // Only active children are released; girftItems keeps its references until the next
            // CreatInit clears it.
            if (Content.GetChild(i).gameObject.activeSelf)
            {
                MonoSingleton<GameObjectPool>.GetSingleton().Release(Content.GetChild(i).gameObject);
            }
        }
    }

    public override void SetLayer(int layer)
    {
        base.SetLayer(layer);

        for (int i = 0; i < m_EffectList.Count; i++)
        {
            // Every effect except the last sits at layer + 1, behind the role canvas, and the last
            // one sits at layer + 3, between the role and the UI. With layer 10: effects at 11,
            // role at 12, last effect at 13, UI at 14.
            m_EffectList[i].GetComponent<Renderer>().sortingOrder = i < m_EffectList.Count - 1 ? layer + 1 : layer + 3;
        }
        m_RoleCnavas.sortingOrder = layer + 2;
        m_UICanvas.sortingOrder = layer + 4;
    }
    protected override void OpenTween()
    {
        base.OpenTween();
        // Both bars are first pushed out by their own size, the close rect left by its width and
        // the top bar up by its height, and then slide in over 0.4 seconds.
        m_CloseRect.anchoredPosition = new Vector2(-m_CloseRect.rect.width, m_CloseRect.anchoredPosition.y);
        m_TopBar.anchoredPosition = new Vector2(m_TopBar.anchoredPosition.x, m_TopBar.rect.height);
        m_TopBar.DOAnchorPosY(m_TopBar.GetComponent<UI_Adapter>().Y, 0.4f);
        m_CloseRect.DOAnchorPosX(0, 0.4f);
    }
}
