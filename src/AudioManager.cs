/*
 * Plays configured clips through AudioSource components and keeps track of them for volume
 * changes. PlayMusic looks up an AudioData entry in the AudioConfig asset loaded by OnInit. It
 * then asks GetAudioSource for a source, which reuses an idle source on the target object or adds
 * a new one and records it in m_AudioSourceDic, the dictionary SetVolume walks later.
 * PlayMainAudio and PlayBackMainAudio switch between two dedicated sources on one child object,
 * CiMusic and BackMusic, and PlayMainAudio must run first because it creates that object. The
 * unload methods return AudioData entries from audioDic to a shared pool.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using DG.Tweening;
using UnityEngine.UI;

public class AudioManager : MonoSingleton<AudioManager>
{
    #region Fealds
    /// <summary>
    /// 音乐数据
    /// </summary>
    private Dictionary<string, AudioData> audioDic;
    /// <summary>
    /// 音频列表
    /// </summary>
    private Dictionary<GameObject, List<AudioSource>> m_AudioSourceDic = null;

    /// <summary>
    /// 公共音频的服务器对象
    /// </summary>
    private GameObject m_AudioObject = null;
    /// <summary>
    /// Child named MainAudio, created by PlayMainAudio, which holds both CiMusic and BackMusic.
    /// </summary>
    private GameObject m_MainAudioObject = null;
    /// <summary>
    /// 默认的音频资源路径
    /// </summary>
    private const string m_DefaultAudioPath = "Audios/";

    public AudioConfig MyAudioConfig;

    /// <summary>
    /// Added and configured only on the first PlayBackMainAudio call; later calls just start it
    /// again if it is idle.
    /// </summary>
    private AudioSource BackMusic;
    private AudioSource CiMusic;

    private float m_MainVolume = 1;
    /// <summary>
    /// Cleared once BackMusic is built, so later PlayBackMainAudio calls never read their audioEnum
    /// argument.
    /// </summary>
    bool isfirst = true;
    private static readonly ObjectPool<AudioData> m_ObjectPool = new ObjectPool<AudioData>(null,null);
    #endregion

    #region 基本方法
    public override void OnInit()
    {
        base.OnInit();
        MyAudioConfig = Resources.Load<AudioConfig>("Config/AudioConfig");
        // The dictionaries are created here, so GetAudioSource, SetVolume and the unload methods
        // need OnInit to have run before them.
        audioDic = new Dictionary<string, AudioData>();
        m_AudioSourceDic = new Dictionary<GameObject, List<AudioSource>>();
    }
    /// <summary>
    /// 播放音乐
    /// </summary>
    /// <param name="audioEnum"></param>
    /// <param name="target"></param>
    public void PlayMusic(AudioName audioEnum,GameObject target = null)
    {
        PlayMusic((int)audioEnum, target);
    }
    /// <summary>
    /// 播放音乐
    /// </summary>
    /// <param name="audioName"></param>
    public void PlayMusic(int audioID,GameObject target = null)
    {
        // An ID with no config entry logs an error and plays nothing.
        AudioData audioData = MyAudioConfig.getAudioData((AudioName)audioID);
        if(audioData == null)
        {
            Debug.LogError("配置加载出错 ID："+audioID);
            return;
        }
        // 更具挂载的游戏对象把相应音频组件外挂给他，没有传入，外挂公共的
        if (target == null)
        {
            if (m_AudioObject == null)
            {
                m_AudioObject = new GameObject("AudioSources");
                m_AudioObject.transform.parent = transform;
            }
            target = m_AudioObject;
        }
        // The source returned may have played an earlier clip, so every setting is overwritten
        // below, including the start offset taken from Progress.
        AudioSource audioSource = GetAudioSource(target);
        audioSource.clip = audioData.Clip;
        audioSource.time = audioData.Progress;
        audioSource.volume = audioData.Volume;
        audioSource.loop = audioData.Loop;
        audioSource.Play();
    }
    /// <summary>
    /// Pauses nothing of its own: it stops the CiMusic track, then resumes or starts the BackMusic
    /// track.
    /// </summary>
    public void PlayBackMainAudio(AudioName audioEnum)
    {
        if(CiMusic != null)
        {
            CiMusic.Stop();
        }
        if(isfirst)
        {
            // Requires m_MainAudioObject to exist already, which only PlayMainAudio creates.
            BackMusic = m_MainAudioObject.AddComponent<AudioSource>();
            AudioData audioData = MyAudioConfig.getAudioData(audioEnum);
            BackMusic.clip = audioData.Clip;
            BackMusic.time = audioData.Progress;
            BackMusic.volume = audioData.Volume;
            BackMusic.loop = audioData.Loop;
            isfirst = false;
        }
        // Play is skipped while the track is running, so a call never restarts it from the
        // beginning.
        if(BackMusic != null && BackMusic.isPlaying == false)
        {
            BackMusic.Play();
        }
    }
    /// <summary>
    /// Pauses rather than stops BackMusic, so PlayBackMainAudio can resume it from the same point.
    /// </summary>
    public void PlayMainAudio(AudioName audioEnum)
    {
        if (BackMusic != null)
        {
            BackMusic.Pause();
        }
        // The first call creates the shared child and CiMusic; BackMusic is added to the same
        // object later.
        if (m_MainAudioObject == null)
        {
            m_MainAudioObject = new GameObject("MainAudio");
            CiMusic = m_MainAudioObject.AddComponent<AudioSource>();
            m_MainAudioObject.transform.parent = transform;
        }
        AudioData audioData = MyAudioConfig.getAudioData(audioEnum);
        CiMusic.clip = audioData.Clip;
        CiMusic.time = audioData.Progress;
        CiMusic.volume = audioData.Volume;
        CiMusic.loop = audioData.Loop;
        // Clip and settings are always reassigned, but Play is called only when CiMusic is idle.
        if(CiMusic.isPlaying == false)
        {
            CiMusic.Play();
        }
    }

    #endregion

    #region 辅助方法
    /// <summary>
    /// 取得音频
    /// </summary>
    /// <returns></returns>
    private AudioSource GetAudioSource(GameObject target = null)
    {
        // Returns the first non-playing source on target, otherwise adds a new one. Example: with
        // two sources where the first is playing and the second is stopped, the loop returns the
        // second; if both are playing, a third is added and tracked.
        AudioSource source = null;
        List<AudioSource>sources = null;
        // target must not be null, because Dictionary keys cannot be null; PlayMusic always
        // supplies a target.
        if(m_AudioSourceDic.ContainsKey(target))
        {
            sources = m_AudioSourceDic[target];
            for (int i = 0; i < sources.Count; i++)
            {
                if (sources[i].isPlaying == false)
                {
                    source = sources[i];
                    return source;
                }
            }
        }
        else
        {
            // The first use of a target registers an empty list, so the source added below is
            // tracked for SetVolume.
            sources = new List<AudioSource>();
            m_AudioSourceDic.Add(target, sources);
        }

        
        if (source == null)
        {
            source = target.AddComponent<AudioSource>();
            sources.Add(source);
        }
        return source;
    }
    #endregion

    #region 公共部分
    /// <summary>
    /// 设置音量
    /// </summary>
    public void SetVolume(float volume,float fadeTime = 0.5f)
    {
        // Only sources handed out by GetAudioSource are in m_AudioSourceDic, so BackMusic and
        // CiMusic keep their own volume.
        this.m_MainVolume = volume;
        foreach (var temp in m_AudioSourceDic.Values)
        {
            for (int i = 0; i < temp.Count; i++)
            {
                // A fadeTime of exactly 0 sets the volume at once; any other value tweens it with
                // DOTween's DOFade, e.g. 0.5 moves from the current level to the new one over half
                // a second.
                if (0 == fadeTime)
                {
                    temp[i].volume = m_MainVolume;
                }
                else
                {
                    temp[i].DOFade(m_MainVolume, fadeTime);
                }
            }
        }
    }
    /// <summary>
    /// 卸载单个音频资源(不引用会被系统自动销毁,这里自动卸载,是为了防止下次时候相同资源不在加载)
    /// </summary>
    /// <param name="audioName"></param>
    /// <param name="audioData"></param>
    public bool UnLoadAudioAsset(string audioName)
    {
        // Returns false when the name is not present; otherwise the entry goes back to the pool
        // before its key is removed.
        if (audioDic.ContainsKey(audioName))
        {
            m_ObjectPool.Release(audioDic[audioName]);
            return audioDic.Remove(audioName);
        }
        return false;
    }
    /// <summary>
    ///卸载所有加载到的资源
    /// </summary>
    public void UnLoadAllAudioAsset()
    {
        // Entries are released during the loop and the dictionary is cleared only afterwards,
        // because removing keys inside a foreach would throw.
        foreach (var temp in audioDic)
        {
            m_ObjectPool.Release(temp.Value);
        }
        audioDic.Clear();
        // Then asks Unity to unload assets that are no longer referenced, and forces a garbage
        // collection.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    #endregion

}
