/// <summary>
/// Data row for one dialogue line; DialogueNext names the next row, 0 ends the chain.
/// </summary>
public class DialogueRow
{
	public int Index;

	public int DialogueIconPath;

	public int DialoguePoint;

	public string DialogueText;

	public int DialogueCloseType;

	public int DialogueNext;

	public int DialogueRun;
}
