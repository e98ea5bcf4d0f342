/// <summary>
/// Requires one UI callback each for a day change, a month change and a year change.
/// </summary>
public interface IZCBDayMonYear
{
    void UIforDayChange();
    void UIforMonChange();
    void UIforYearChange();
}
