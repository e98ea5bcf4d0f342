/*
 * Passes dialogue conditions and completion effects on, with the same arguments, to the shared
 * ConditionFunc and EventCompletionFunc.
 */
using System.Collections.Generic;

partial class DialogueModelManager
{
    //条件判定
    bool ConditionFunc(Dictionary<int, List<int>> conditions, List<int> param)
    {
        // global:: is needed here because these methods have the same names as the classes they
        // call.
        return global::ConditionFunc.Invoke(conditions, param);
    }

    //执行效果
    void EventCompletionFunc(Dictionary<int, List<int>> completions, List<int> param)
    {
        global::EventCompletionFunc.Invoke(completions, param);
    }
}
