/*
 * Base for dialogue panels: InitConfig stores the entry and refreshes at once only when isInit is
 * set, and closing notifies DialogueViewManager after the base close.
 */
using DG.Tweening;

public abstract class DialogueViewBase : UIPanel
{
    protected DialogueInfoConfig config;
    protected bool isInit = false;

    public abstract void OnUpdateInfo();

    public virtual void InitConfig(DialogueInfoConfig config_)
    {
        this.config = config_;
        if (isInit)
        {
            OnUpdateInfo();
        }
    }

    protected override void OnClose()
    {
        base.OnClose();
        SingletonBase<DialogueViewManager>.Instance.OnCloseView();
    }
}
