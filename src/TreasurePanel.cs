/*
 * Plays a box-opening reveal for a reward set through SetImage. OnOpen clears both callbacks, so
 * SetImage must run after the panel opens for them to take effect. The reveal callback is read
 * only when the opening animation ends, and one second after that taps may close the panel and the
 * close hint appears. OnClose stops the effect and invokes the close callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using DragonBones;
using Sirenix.OdinInspector;
using Sirenix.Serialization;

/// <summary>
/// Plays the box-opening animation and then shows the reward. A tap closes it only once isPlayEnd is
/// set.
/// </summary>
public class TreasurePanel : UIPanel
{
    [SerializeField] Canvas m_UILayer;
    [SerializeField] ParticleSystem m_MainEffect;
    [SerializeField] List<ParticleSystemRenderer> m_EffectList;
    [SerializeField] Image m_Icon;
    [SerializeField] Text m_NameLabel;
    [SerializeField] UnityArmatureComponent m_BoxOpenAni;

    public Text m_name;
    public Image image;
    UnityAction action;
    UnityAction closeEvent;

    bool isPlayEnd;
    public Transform closeTips;

    protected override void AddListener()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            // Taps are ignored until isPlayEnd is set, either at once by SetImage or by the timed
            // chain in OnOpen.
            if (isPlayEnd)
            {
                UIManager.Instance.ClosePanel(GetType());
            }
        });
    }

    /// <summary>
    /// UI 打开时的表现和 UI层级的设置 逻辑参考  GetRewardsPanel
    /// </summary>
    protected override void OnOpen()
    {
        closeEvent = action = null;
        base.OnOpen();
        m_BoxOpenAni.animation.Play("xuanzhong", 1);
        // Waits one full play of the "xuanzhong" animation before showing the main effect and
        // running the reveal callback.
        this.Delay(m_BoxOpenAni.animation.Play("xuanzhong", 1).totalTime, () =>
        {
            m_MainEffect.gameObject.SetActive(true);
            m_MainEffect.Play();
            action?.Invoke();
            this.Delay(1, () =>
            {
                isPlayEnd = true;
                closeTips.gameObject.SetActive(true);
            });
        });
    }

    protected override void OnClose()
    {
        base.OnClose();
        m_MainEffect.Stop();
        m_MainEffect.gameObject.SetActive(false);
        closeEvent?.Invoke();
    }

    public override void SetLayer(int layer)
    {
        base.SetLayer(layer);
        for (int i = 0; i < m_EffectList.Count; i++)
        {
            // Effects draw one above the panel and the UI canvas two above. The last list entry is
            // then raised to three above so it draws over the icon, which means the list must not
            // be empty.
            m_EffectList[i].sortingOrder = layer + 1;
        }
        m_UILayer.sortingOrder = layer + 2;
        m_EffectList[m_EffectList.Count - 1].sortingOrder = layer + 3;
    }

    public TreasurePanel SetImage(Sprite sprite,string name_, UnityAction action = null,bool isWaitEnd=false, UnityAction closeEvent_ = null)
    {
        // With isWaitEnd false a tap can close at once; with true, closing waits for the timed
        // chain in OnOpen.
        isPlayEnd = !isWaitEnd;
        image.sprite = sprite;
        m_name.text = name_;
        this.action = action;
        closeEvent = closeEvent_;

        if (isWaitEnd)
        {
            UnityEngine.Debug.Log("-------123------------");
            closeTips.gameObject.SetActive( false);
        }
        return this;
    }
}
