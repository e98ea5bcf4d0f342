/// <summary>
/// Data row for a house: its atlas head, scene view name and monthly cost.
/// </summary>
public class HouseRow
{
	public int ID;

	public string HouseName;

	public string HouseHead;

	public string HouseIcon;

	public int HouseExpend;

	public string HouseMessage;
}
