/*
 * Holds one work row as public fields; WorkTermOther stays null until something assigns it.
 */
using System.Collections.Generic;

public class WorkRow
{
	public int Index;

	public int WorkBuildType;

	public string WorkMessage;

	public string WorkName;

	public string WorkIcon;

	public int WorkMake;

	public Dictionary<int, List<int>> WorkTermOther;

	public int IsByWork;
}
