/// <summary>
/// Default and 绘本引导 share the value 0, so they compare equal, and Select is 1.
/// </summary>
public enum DialogueViewType
{
    Default = 0,
    绘本引导 = 0,
    Select = 1
}
