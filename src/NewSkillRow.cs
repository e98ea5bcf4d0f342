/*
 * Holds one skill row as public fields only, with no logic; its collections stay null until
 * something assigns them.
 */
using System.Collections.Generic;

public class NewSkillRow
{
	public int Inidex;

	public int Hp;

	public string Skill;

	public int[] Skillints;

	public string[] Skillstrs;

	public Dictionary<int, int> Skillintint;

	public Dictionary<string, int> Skillstrint;

	public Dictionary<string, List<int>> Skillstrlistint;

	public Dictionary<int, List<int>> Skillintlistint;

	public List<CostItemInfo> CostItemInfoData;
}
