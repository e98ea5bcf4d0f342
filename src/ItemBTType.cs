/// <summary>
/// Four button states from 0 to 3, with FinishedFlag as the default 0.
/// </summary>
public enum ItemBTType
{
    FinishedFlag = 0,
    UnFinishedFlag = 1,
    TriggerButton = 2,
    GetButton = 3
}
