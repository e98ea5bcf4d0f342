/// <summary>
/// Data row for an outfit; ClothesIcon[1] names its role model and head sprite.
/// </summary>
public class ClothesRow
{
	public int Index;

	public string ClothesName;

	public string[] ClothesIcon;

	public int ClothesExpend;

	public string ClothesMessage;
}
