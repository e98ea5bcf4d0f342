using UnityEngine;

/// <summary>
/// 这是一个对话管理器 扩展
/// 由于这个东西还需要类似对话引导怎么的
/// 有一些间接的 操作 比如打开 某些东西或者UI
/// 所以暂时 放在了EventManager里面了
/// </summary>
public class DialogueViewManager : SingletonBase<DialogueViewManager>
{
    #region v2.0根据表格及引导配表
    public override void Init()
    {
        // Other code opens a dialogue by raising OpenDialogueView with a row id from
        // Global.dialogueConfig.
        MonoSingleton<EventCenterManager>.GetSingleton().AddListener<int>(EventType.OpenDialogueView, CheckEvent);
    }

    //检查数据表里面的事件解析

    System.Type curType;
    /// <summary>
    /// Only the picture-book guide type maps to a panel, and the opened panel receives the whole
    /// config row; a row of another type opens nothing.
    /// </summary>
    public void CheckEvent(int id)
    {
        DialogueInfoConfig config = Global.dialogueConfig.config[id];
        System.Type type = null;
        switch ((DialogueViewType)config.type)
        {
            case DialogueViewType.绘本引导:
                type = typeof(GuideDialogPanel);
                break;
        }

        if (curType == null && type != null)
        {
            //开启绘本UI
            (SingletonBase<UIManager>.Instance.
                OpenPanel(type, ConstValue.UI_Layer_DialogueView)
                    as DialogueViewBase)
                .InitConfig(config);
        }
    }

    public void OnCloseView()
    {
        curType = null;
    }

    #endregion
}
