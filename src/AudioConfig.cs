/*
 * Maps each AudioName to an AudioData entry, edited as an Odin-serialized ScriptableObject asset,
 * so clips and playback settings can be looked up by name.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.Serialization;
using Sirenix.OdinInspector;

[CreateAssetMenu]
public class AudioConfig : SerializedScriptableObject
{
    [DictionaryDrawerSettings(DisplayMode = DictionaryDisplayOptions.Foldout, KeyLabel = "音频名", ValueLabel = "信息")]
    public System.Collections.Generic.Dictionary<AudioName, AudioData> AudioDatas;

    /// <summary>
    /// Returns null both when the dictionary is unassigned and when the name has no entry.
    /// </summary>
    public AudioData getAudioData(AudioName audioName)
    {
        AudioData audiodata = null;
        if (AudioDatas != null)
        {
            AudioDatas.TryGetValue(audioName, out audiodata);
        }
        return audiodata;
    }
}

public class AudioData
{
    [LabelText("音频")]
    public AudioClip Clip;
    [LabelText("进度")]
    public float Progress;
    [LabelText("循环")]
    public bool Loop = false;
    [LabelText("音量大小")]
    public int Volume = 1;
}
