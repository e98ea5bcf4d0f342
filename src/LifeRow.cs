/// <summary>
/// Data row for a way to restore life, with its cooldown in days.
/// </summary>
public class LifeRow
{
	public int Index;

	public string LifeName;

	public string LifeIcon;

	public float LifeGet;

	public int LifeSet;

	public int LifeCD;
}
