/*
 * Gives the base role a speech-bubble dialog. ShowDialog fades the dialog's CanvasGroup in and
 * picks its side from the parity of Index, and HideDialog fades it out. Each show or hide kills
 * the previous tween, so only one fade runs at a time. Init runs the base setup before caching
 * player data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DragonBones;
using DG.Tweening;

public class BeautyRoleController : RoleController
{
    [SerializeField]
    private RectTransform m_DialogRect;
    [SerializeField]
    private CanvasGroup m_DialogCanvasGroup;

    private List<Button> m_ItemList;
    public int RedFaceID;

    public int Index { get; set; }

    protected DG.Tweening.Tween m_DialogTween;

    private PlayerData PD;

    private bool m_DialogFlip = false;

    private void Awake()
    {
        Debug.Log("??????????????????????");
    }

    protected override void Init()
    {
        base.Init();
        PD = MonoSingleton<DataManager>.GetSingleton().PlayerData;
        m_ItemList = new List<Button>();
    }

    protected virtual void ShowDialog()
    {
        m_DialogTween?.Kill();
        // Even Index sets DialogFlip true and odd sets it false; for example, Index 3 gives false.
        DialogFlip = Index % 2 == 0 ? true : false;
        m_DialogTween = m_DialogCanvasGroup.DOFade(1, 0.5f);
        // Interaction is turned on only after the 0.5 s fade-in ends, so the dialog takes no
        // clicks while it is still fading.
        m_DialogTween.onComplete = () =>
         {
             m_DialogCanvasGroup.interactable = true;
             m_DialogCanvasGroup.blocksRaycasts = true;
         };
    }

    protected virtual void HideDialog()
    {
        m_DialogTween?.Kill();
        m_DialogTween = m_DialogCanvasGroup.DOFade(0, 0.5f);
        // Interaction is cut before the fade-out finishes, so items can't be clicked while the
        // dialog fades away.
        m_DialogCanvasGroup.interactable = false;
        m_DialogCanvasGroup.blocksRaycasts = false;
    }

    /// <summary>
    /// A different value re-lays the dialog, and the branch is chosen by the old value. False to
    /// true gives pivot (1,0), x -40, right alignment and BackGround at 0 degrees. True to false
    /// gives pivot (0,0), x 40, left alignment and BackGround turned 180 degrees on Y. It needs a
    /// HorizontalLayoutGroup and a child named BackGround.
    /// </summary>
    public bool DialogFlip
    {
        get { return m_DialogFlip; }
        set
        {
            if (!m_DialogFlip.Equals(value))
            {
                if (m_DialogFlip)
                {
                    HorizontalLayoutGroup h = m_DialogRect.GetComponent<HorizontalLayoutGroup>();
                    m_DialogRect.pivot = new Vector2(0, 0);
                    var pos = m_DialogRect.anchoredPosition;
                    pos.x = 40;
                    m_DialogRect.anchoredPosition = pos;
                    h.padding.left = 10;
                    h.padding.right = 28;
                    h.childAlignment = TextAnchor.MiddleLeft;
                    m_DialogRect.transform.Find("BackGround").rotation = Quaternion.Euler(0, 180, 0);

                }
                else
                {
                    HorizontalLayoutGroup h = m_DialogRect.GetComponent<HorizontalLayoutGroup>();
                    m_DialogRect.pivot = new Vector2(1, 0);
                    var pos = m_DialogRect.anchoredPosition;
                    pos.x = -40;
                    m_DialogRect.anchoredPosition = pos;
                    h.padding.left = 28;
                    h.padding.right = 10;
                    h.childAlignment = TextAnchor.MiddleRight;
                    m_DialogRect.transform.Find("BackGround").rotation = Quaternion.Euler(0, 0, 0);
                }
            }
            m_DialogFlip = value;
        }
    }

    protected virtual void OnItemClick()
    {
        HideDialog();
    }

    protected virtual void OnItemClick2()
    {
        HideDialog();
    }
}
