/// <summary>
/// Button states from 0 to 2; unlike ItemBTType, UnFinishedFlag here is 0 and there is no
/// FinishedFlag.
/// </summary>
public enum GiftBTType
{
    UnFinishedFlag = 0,
    TriggerButton = 1,
    GetButton = 2
}
