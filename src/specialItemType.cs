/// <summary>
/// 礼物计划的下标：开始时间与结束时间
/// </summary>
public enum specialItemType
{
    开始 = 0,
    结束 = 1
}
