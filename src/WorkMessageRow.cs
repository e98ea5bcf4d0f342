/// <summary>
/// Holds one work-message row as three public fields with no logic.
/// </summary>
public class WorkMessageRow
{
	public int Index;

	public string WorkConcitionIcon;

	public string WorkIntroduce;
}
