/// <summary>
/// Data row for a treasure-box prop, used for PropMon months.
/// </summary>
public class BaiBaoPropRow
{
	public int Index;

	public string PropName;

	public string PropIcon;

	public int PropExpend;

	public string PropMessage;

	public int PropMon;
}
