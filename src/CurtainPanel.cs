/*
 * Drives a curtain animation on a DragonBones armature. Opening the panel plays "guan" once, and
 * when it completes, "kai" plays and the main particle effect starts. When "kai" completes, the
 * panel schedules its own close after a delay of 5. All completion events go to one listener
 * registered in OnInit, which routes each to the callback stored under that animation's name.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;
using UnityEngine.Events;

public class CurtainPanel : UIPanel
{
    [SerializeField]
    private UnityArmatureComponent m_DragonBone;
    [SerializeField]
    private List<ParticleSystemRenderer> m_EffectList;
    [SerializeField]
    private ParticleSystem m_MainEffect;

    //特效播放
    public void PlayEffect()
    {
        m_MainEffect.gameObject.SetActive(true);
        m_MainEffect.Play();
    }
    public void StopEffect()
    {
        m_MainEffect.Stop();
        m_MainEffect.gameObject.SetActive(false);
    }

    /// <summary>
    /// There is one stored callback per animation name: PlayAnimation replaces it and OnComplete
    /// invokes it, so a later call with the same name overrides the earlier one.
    /// </summary>
    private UnityAction m_Kai_Call;
    private UnityAction m_Guan_Call;
    private int m_TimeID;
    protected override void OnInit()
    {
        m_DragonBone.AddEventListener(EventObject.COMPLETE, OnComplete);        
    }
    protected override void OnOpen()
    {
        // Cancels any close scheduled by an earlier opening, so it cannot close this new showing
        // early.
        Utils.CancelDelay(this, m_TimeID);
        PlayAnimation("guan", 1, () =>
        {
            PlayAnimation("kai", 1,() =>
            {
                m_TimeID = Utils.Delay(this, 5, () =>
                {
                    UIManager.Instance.ClosePanel(GetType());
                });
            });
            PlayEffect();
        });
    }
    private void PlayAnimation(string name, int loopCount = -1, UnityAction callback = null)
    {
        // Only "guan" and "kai" store callbacks; for any other name, or a null callback, the
        // callback already stored for that name stays in place.
        if (callback != null)
        {
            switch (name)
            {
                case "guan":
                    m_Guan_Call = callback;
                    break;
                case "kai":
                    m_Kai_Call = callback;
                    break;
            }
        }
        m_DragonBone.animation.Play(name, loopCount);
    }
    private void OnComplete(string type, EventObject eventObject)
    {
        switch (eventObject.animationState._animationData.name)
        {
            case "guan":
                m_Guan_Call?.Invoke();
                break;
            case "kai":
                m_Kai_Call?.Invoke();
                break;
        }
    }
    public override void SetLayer(int layer)
    {
        base.SetLayer(layer);
        for (int i = 0; i < m_EffectList.Count; i++)
        {
            // Particle renderers sort one above the panel's layer; for example, layer 10 gives 11.
            m_EffectList[i].sortingOrder = layer + 1;
        }
    }
}
