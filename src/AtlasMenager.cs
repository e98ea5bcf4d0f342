/*
 * Loads a fixed set of sprite atlases once and hands out sprites from them by atlas type. OnInit
 * fills DicSA from the ResourcesManager singleton, keyed by each SpriteAtlaType's name. GetSprite
 * later scans that map, so it depends on OnInit having run first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

public class AtlasMenager : MonoSingleton<AtlasMenager>
{
	/// <summary>
	/// Keys are SpriteAtlaType names from ToString(), not enum values, so every lookup must convert
	/// the same way.
	/// </summary>
	private Dictionary<string, SpriteAtlas> DicSA;

	public override void OnInit()
	{
		DicSA = new Dictionary<string, SpriteAtlas>();
		// Each path is a folder prefix plus the enum name, so AccountIcon loads from
		// "UI/AccountIcon". Add throws on a repeated key, so each type can be registered only
		// once.
		DicSA.Add(SpriteAtlaType.AccountIcon.ToString(), MonoSingleton<ResourcesManager>.GetSingleton().LoadAsset<SpriteAtlas>("UI/" + SpriteAtlaType.AccountIcon));
		DicSA.Add(SpriteAtlaType.House.ToString(), MonoSingleton<ResourcesManager>.GetSingleton().LoadAsset<SpriteAtlas>("UI/" + SpriteAtlaType.House));
		DicSA.Add(SpriteAtlaType.HouseHead.ToString(), MonoSingleton<ResourcesManager>.GetSingleton().LoadAsset<SpriteAtlas>("UI/" + SpriteAtlaType.HouseHead));
		DicSA.Add(SpriteAtlaType.Food.ToString(), MonoSingleton<ResourcesManager>.GetSingleton().LoadAsset<SpriteAtlas>("UI/" + SpriteAtlaType.Food));
		DicSA.Add(SpriteAtlaType.FoodHead.ToString(), MonoSingleton<ResourcesManager>.GetSingleton().LoadAsset<SpriteAtlas>("UI/" + SpriteAtlaType.FoodHead));
		// From here on the atlases load from the Atlas folder instead of UI.
		DicSA.Add(SpriteAtlaType.CommonAtlas.ToString(), MonoSingleton<ResourcesManager>.GetSingleton().LoadAsset<SpriteAtlas>("Atlas/" + SpriteAtlaType.CommonAtlas));
		DicSA.Add(SpriteAtlaType.HeadAtlas.ToString(), MonoSingleton<ResourcesManager>.GetSingleton().LoadAsset<SpriteAtlas>("Atlas/" + SpriteAtlaType.HeadAtlas));
		DicSA.Add(SpriteAtlaType.FellingState.ToString(), MonoSingleton<ResourcesManager>.GetSingleton().LoadAsset<SpriteAtlas>("Atlas/" + SpriteAtlaType.FellingState));
		DicSA.Add(SpriteAtlaType.MiniHeadAtlas.ToString(), MonoSingleton<ResourcesManager>.GetSingleton().LoadAsset<SpriteAtlas>("Atlas/" + SpriteAtlaType.MiniHeadAtlas));
		DicSA.Add(SpriteAtlaType.WorkIconAtlas.ToString(), MonoSingleton<ResourcesManager>.GetSingleton().LoadAsset<SpriteAtlas>("Atlas/" + SpriteAtlaType.WorkIconAtlas));
		DicSA.Add(SpriteAtlaType.GiftAtlas.ToString(), MonoSingleton<ResourcesManager>.GetSingleton().LoadAsset<SpriteAtlas>("Atlas/" + SpriteAtlaType.GiftAtlas));
	}

	/// <summary>
	/// Returns null when no atlas was registered under atlasType. The atlas's own lookup decides what
	/// happens when SpriteName is absent.
	/// </summary>
	public Sprite GetSprite(SpriteAtlaType atlasType, string SpriteName)
	{
		Sprite result = null;
		foreach (KeyValuePair<string, SpriteAtlas> item in DicSA)
		{
			// Matching is by string name, and the break stops at the first hit.
			if (item.Key == atlasType.ToString())
			{
				result = item.Value.GetSprite(SpriteName);
				break;
			}
		}
		return result;
	}
}
