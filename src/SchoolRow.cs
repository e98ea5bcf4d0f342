/// <summary>
/// Holds one school row as six public fields, without any logic.
/// </summary>
public class SchoolRow
{
	public int Index;

	public string SchoolName;

	public string SchoolIcon;

	public int SchoolExpend;

	public string SchoolMessage;

	public int SchoolMon;
}
