/// <summary>
/// Data row for a way to raise happiness, with its cooldown in days.
/// </summary>
public class HappyRow
{
	public int Index;

	public string HappyName;

	public string HappyIcon;

	public float HappyGet;

	public int HappySet;

	public int HappyCD;
}
