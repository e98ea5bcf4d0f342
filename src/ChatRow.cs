using System.Collections.Generic;

/// <summary>
/// Data row for a chat line, its answers and their rewards and penalties.
/// </summary>
public class ChatRow
{
	public int Index;

	public int ChatRelation;

	public string ChatA;

	public Dictionary<string, string> ChatB;

	public Dictionary<int, int> Award;

	public Dictionary<int, int> Punishment;
}
