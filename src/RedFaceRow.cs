/*
 * Holds one RedFace row as public fields only; its arrays and dictionaries stay null until
 * assigned.
 */
using System.Collections.Generic;

public class RedFaceRow
{
	public int Index;

	public string RedFaceName;

	public Dictionary<string, int> RedFaceMessage;

	public string[] RedFaceIcon;

	public int RedFaceExpend;

	public Dictionary<int, List<int>> RedFaceExperience;

	public Dictionary<int, int> RedFaceBuffType;

	public int[] RedFaceNendGift;
}
