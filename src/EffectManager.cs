/*
 * Plays pooled particle effects looked up by EffectName in an EffectConfig loaded from Resources.
 * Instances sit under one pool object and are grouped into a queue per prefab name. PlayEffect
 * reuses a queued instance or creates a new one, and a delayed callback later hides it and queues
 * it again. OnInit must run before PlayEffect, because PlayEffect uses the dictionary and config
 * that OnInit sets up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine;
using VELBEVEX;

public class EffectManager : MonoSingleton<EffectManager>
{
    public Dictionary<string, Queue<ParticleSystem>> m_EffectDic;
    private Transform m_EffectPool;

    public EffectConfig MyEffectConfig;
    public override void OnInit()
    {
        MyEffectConfig = Resources.Load<EffectConfig>("Config/EffectConfig");
        base.OnInit();
        if (m_EffectPool == null)
        {
            m_EffectPool = new GameObject("EffectPools").transform;
        }
        m_EffectPool.transform.parent = this.transform;
        m_EffectPool.Reset();

        if (this.m_EffectDic == null)
        {
            this.m_EffectDic = new Dictionary<string, Queue<ParticleSystem>>();
        }
    }
    public ParticleSystem PlayEffect(EffectName effectID,Vector3 pos, float time=1,int layer=0)
    {
        EffectData config = MyEffectConfig.getEffectData(effectID);

        string effectName = config.EffectPrefabl.name;
        ParticleSystem effect = null;
        // Effects whose prefabs share a name share one queue. When the queue is empty a new
        // instance is made, so two plays of the same effect within its lifetime give two
        // instances.
        if (!m_EffectDic.ContainsKey(effectName))
        {
            m_EffectDic.Add(effectName, new Queue<ParticleSystem>());
        }
        if (m_EffectDic[effectName].Count <= 0)
        {
            
            GameObject go = Instantiate(config.EffectPrefabl, m_EffectPool);
            effect = go.GetComponentInChildren<ParticleSystem>();


        }
        else
        {
            effect = m_EffectDic[effectName].Dequeue();
        }

        // The sorting order is set on the particle renderers of this effect only.
        foreach (var item in effect.GetComponentsInChildren<ParticleSystemRenderer>(true))
        {
            item.sortingOrder = layer;
        }

        if (effect.gameObject.activeSelf == false)
        {
            effect.gameObject.SetActive(true);
        }
        effect.transform.position = pos;
        effect.Play();


        // After time seconds the effect is hidden and returned to its queue. A caller holding the
        // returned reference should not use it past then, because a later play may reuse that
        // instance.
        Utils.Delay(this, time, () => {
   

            effect.gameObject.SetActive(false);

            m_EffectDic[effectName].Enqueue(effect);


        }

        );

        return effect;
    }


}
