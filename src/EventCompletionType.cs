/// <summary>
/// Completion kinds with spaced values: AddMoney 1, AddHappy 10, Dialogue 10000, GuideDataSave
/// 20000.
/// </summary>
public enum EventCompletionType
{
    AddMoney = 1,
    AddHappy = 10,
    Dialogue = 10000,
    GuideDataSave = 20000
}
