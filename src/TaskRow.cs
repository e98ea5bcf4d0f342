/*
 * Holds one task row; unlike the other rows, its Index is a string.
 */
using System.Collections.Generic;

public class TaskRow
{
	public string Index;

	public int TaskType;

	public int TaskRank;

	public Dictionary<int, int> TaskCondition;

	public string SchoolMessage;

	public int SchoolMon;
}
