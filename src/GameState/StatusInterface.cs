namespace GameState
{
    /// <summary>
    /// InStatus gets the previous state and OutStatus the next one, each with caller-supplied
    /// arguments.
    /// </summary>
    public interface StatusInterface
    {
        //返回在Base类中的status字段的值
        int StatusID();
        //切换到本状态时候, 处理切换到本状态的数据
        //这是用于保存本状态的数据
        void InStatus(StatusInterface BeforeStatus, object[] obj1);
        //切换出本状态时候, 处理切换出本状态后的数据
        //这是用于清除本状态的一些资料, 减少内存开销
        void OutStatus(StatusInterface NextState, object[] obj1);
        //StateAI中Update对应执行的函数
        void StatusAIUpdate();
        //StateAI中FixedUpdate对应执行的函数
        void StatusAIFixedUpdate();
        //StateAI中在Update和FixedUpdate之后执行的函数
        void StatusAILateUpdate();
    }
}
