/// <summary>
/// A piece of a panel's view, such as a list row.
/// </summary>
public class UIItem : UIBase
{
}
