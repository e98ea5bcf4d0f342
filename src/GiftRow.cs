/// <summary>
/// Data row for a gift: its cost, months and the affection it gives.
/// </summary>
public class GiftRow
{
	public int Index;

	public string GiftName;

	public string GiftIcon;

	public int GiftExpend;

	public string GiftMessage;

	public int GiftMon;

	public int GiftExperience;
}
