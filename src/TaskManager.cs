/*
 * Checks work conditions with ConditionFunc.InvokeBack. When they fail, it clears the player's
 * current main work, or removes the side work with the given id.
 */
using System.Collections.Generic;

/// <summary>
/// 每日后台检查当前工作条件，不满足的工作被清除；金币条件不参与（InvokeBack）。
/// </summary>
public class TaskManager : SingletonBase<TaskManager>
{
    //主业
    public void BackGroundWorkCondition(Dictionary<int, List<int>> conditions)
    {
        if (!ConditionFunc.InvokeBack(conditions))
        {
            MonoSingleton<DataManager>.GetSingleton().PlayerData.ClearCurrentWork();
        }
    }

    //副业
    public void BackGroundByWorkCondition(Dictionary<int, List<int>> conditions, int id)
    {
        if (!ConditionFunc.InvokeBack(conditions))
        {
            MonoSingleton<DataManager>.GetSingleton().PlayerData.RemoveByWork(id);
        }
    }
}
