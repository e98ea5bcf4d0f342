/// <summary>
/// Data row for a food; FoodIcon holds the list icon, then the large image.
/// </summary>
public class FoodRow
{
	public int Index;

	public string FoodName;

	public string FoodMessage;

	public string[] FoodIcon;

	public int FoodExpend;
}
