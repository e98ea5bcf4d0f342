/*
 * Maps each EffectName to an EffectData holding a prefab and a message, edited as an
 * Odin-serialized ScriptableObject asset.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.Serialization;
using Sirenix.OdinInspector;
using System;

[CreateAssetMenu]
public class EffectConfig : SerializedScriptableObject
{
    [DictionaryDrawerSettings(DisplayMode = DictionaryDisplayOptions.Foldout,KeyLabel = "特效名", ValueLabel = "信息")]
    public System.Collections.Generic.Dictionary<EffectName, EffectData> EffectDatas;
    
    /// <summary>
    /// Gives null if the dictionary is unassigned or has no entry for the name.
    /// </summary>
    public EffectData getEffectData(EffectName effectName)
    {
        EffectData effectData = null;
        if (EffectDatas != null)
        {
            EffectDatas.TryGetValue(effectName, out effectData);
        }
        return effectData;
    }
}

/// <summary>
/// Marked Serializable, unlike AudioData.
/// </summary>
[Serializable]
public class EffectData
{
    [LabelText("特效预制体")]
    public GameObject EffectPrefabl;
    [LabelText("提示消息")]
    public string Message;
}
