/// <summary>
/// Data row for a lover; its other columns carry the School table's names.
/// </summary>
public class LoverRow
{
	public int Index;

	public string LoverName;

	public string SchoolIcon;

	public int SchoolExpend;

	public string SchoolMessage;

	public int SchoolMon;
}
