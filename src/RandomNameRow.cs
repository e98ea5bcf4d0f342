/// <summary>
/// Holds one name row as three public fields, with no behaviour.
/// </summary>
public class RandomNameRow
{
	public int Index;

	public string LastName;

	public string Name;
}
