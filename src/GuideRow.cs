/// <summary>
/// Data row for a guide: the names of the objects its masks point at, one after another.
/// </summary>
public class GuideRow
{
	public int Index;

	public string[] GuidePoints;

	public int GuideMaskType;

	public int DialogueRun;
}
