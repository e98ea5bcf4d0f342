/*
 * Role variant whose SetLayer gives every listed particle renderer the given sorting order.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShowRoleController : RoleController
{
    [SerializeField]
    private List<ParticleSystemRenderer> m_EffectList;
    public override void SetLayer(int layer)
    {
        for (int i = 0; i < m_EffectList.Count; i++)
        {
            m_EffectList[i].sortingOrder = layer;
        }
    }
}
