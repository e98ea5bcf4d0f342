/// <summary>
/// GARLELIX_Main's day loop broadcasts DayChange, MonChange and YearChange.
/// </summary>
public enum EventType
{
    LoadGame = 0,
    InGame = 1,   //进入游戏
    DayChange = 2,//天数变化
    MonChange = 3,
    YearChange = 4,
    BtnEvent = 5,//按键接口
    TriggerEvent = 6,
    OpenDialogueView = 7,
    ChangeCloth = 8,
    DialogueEnd = 9,
    GuideOpenYuGuangBox = 10,
    HouseSelect = 11,
    SendGiftSay = 12,
}
