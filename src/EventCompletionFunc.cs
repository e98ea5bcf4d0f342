/*
 * Maps each EventCompletionType to a handler and runs completion effects given as a dictionary
 * from type number to integer parameters. The static Invoke overloads fetch the shared instance,
 * cast each key to the enum and call its handler with the effect's values and the caller's param
 * list. The handlers shown change DataManager's PlayerData, or open a dialogue by broadcasting
 * through EventCenterManager.
 */
using System.Collections.Generic;
using UnityEngine;

//事件效果
public class EventCompletionFunc : SingletonBase<EventCompletionFunc>
{
    /// <summary>
    /// 效果类型 -- 执行（效果参数, 调用方参数）
    /// </summary>
    Dictionary<EventCompletionType, System.Action<List<int>, List<int>>> m_CompletionActionDic;

    public EventCompletionFunc()
    {
        Init();
    }
    public override void Init()
    {
        // The table is made anew each time, so calling Init again does not throw on duplicate keys
        // from Add.
        m_CompletionActionDic = new Dictionary<EventCompletionType, System.Action<List<int>, List<int>>>();
        m_CompletionActionDic.Add(EventCompletionType.AddMoney, AddMoney);
        m_CompletionActionDic.Add(EventCompletionType.AddHappy, AddHappy);
        m_CompletionActionDic.Add(EventCompletionType.Dialogue, Dialogue);
        m_CompletionActionDic.Add(EventCompletionType.GuideDataSave, GuideDataSave);
    }

    #region 各种效果
    private void AddMoney(List<int> value, List<int> param)
    {
        // value needs at least one element; value[0] is passed on unchanged, so a negative number
        // takes money away.
        MonoSingleton<DataManager>.GetSingleton().PlayerData.AddMoney(value[0]);
    }

    private void AddHappy(List<int> value, List<int> param)
    {
        MonoSingleton<DataManager>.GetSingleton().PlayerData.AddHappyValue(value[0]);
    }

    // value[0] 为 Global.dialogueConfig 的对话id
    private void Dialogue(List<int> value, List<int> param)
    {
        MonoSingleton<EventCenterManager>.GetSingleton().BroadCastEvent<int>(EventType.OpenDialogueView, value[0]);
    }

    // value[0] 为键，value[1] 为值
    private void GuideDataSave(List<int> value, List<int> param)
    {
        // The key is stored as its decimal text, and any earlier value is replaced: value [3, 1]
        // sets GuideOtherData["3"] to 1.
        MonoSingleton<DataManager>.GetSingleton().PlayerData.GuideOtherData[value[0].ToString()] = value[1];
    }
    #endregion

    /// <summary>
    /// 执行全部效果
    /// </summary>
    public static void Invoke(Dictionary<int, List<int>> completions, List<int> param = null)
    {
        // Effects run in the dictionary's enumeration order, and a missing type stops only its own
        // effect, not the rest.
        foreach (KeyValuePair<int, List<int>> item in completions)
        {
            // Casting an int to the enum never fails, so an undefined number simply finds no
            // handler and is logged.
            Invoke((EventCompletionType)item.Key, item.Value, param);
        }
    }

    /// <summary>
    /// 执行一个效果
    /// </summary>
    public static void Invoke(EventCompletionType type, List<int> value, List<int> param = null)
    {
        var instance = SingletonBase<EventCompletionFunc>.GetSingleton();
        if (!instance.m_CompletionActionDic.ContainsKey(type))
        {
            Debug.LogError(" 没有该类型效果 : " + type.ToString());
            return;
        }
        instance.m_CompletionActionDic[type](value, param);
    }
}
