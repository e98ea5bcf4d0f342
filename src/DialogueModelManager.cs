/*
 * Gates and runs dialogue option clicks: Click first asks CanClick, which lets an option through
 * when it has no condition entry and otherwise defers to ConditionFunc. Only then is that option's
 * EventCompletion entry handed to EventCompletionFunc. The id-only overloads accept every click
 * and perform nothing.
 */
using System.Collections.Generic;

partial class DialogueModelManager : SingletonBase<DialogueModelManager>
{
    public override void Init()
    {
    }

    //是否可以点击
    public bool CanClick(int id, int optionid, List<int> param = null)
    {
        return true;
    }

    //是否可以点击
    public bool CanClick(DialogueInfoConfig config, int optionid, List<int> param = null)
    {
        return !(config.condition != null && config.condition.ContainsKey(optionid)) ||
               ConditionFunc(config.condition[optionid], param);
    }

    //点击
    public void Click(int id, int optionid, List<int> param = null)
    {
    }

    //点击
    public void Click(DialogueInfoConfig config, int optionid, List<int> param = null)
    {
        if (!CanClick(config, optionid, param))
        {
            return;
        }

        if (config.EventCompletion.ContainsKey(optionid))
        {
            EventCompletionFunc(config.EventCompletion[optionid], param);
        }
    }
}
