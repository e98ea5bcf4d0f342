/*
 * Shows floating tips built from pooled prefabs. Each one is taken from GameObjectPool by its
 * Resources path, placed under UIManager's UITipNode or a given parent, and its prefab component
 * is given the content. Icon and Label only fill in an Image or Text and return it, so tips can
 * assemble their own pieces.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Floating tips and their pieces, taken from the pool and shown under UIManager's UITipNode.
/// </summary>
public static class UITip
{
    const string TipNodePath = "Prefabs/UIPrefabs/UITipNode";
    const string GoodFeelingPath = "Prefabs/UIPrefabs/GoodFeelingTip";
    const string IconPath = "Prefabs/UIPrefabs/TipIcon";
    const string LabelPath = "Prefabs/UIPrefabs/TipLabel";

    public static void Tip(string text, params PropData[] props)
    {
        // UIManager's UITipNode must be set before any tip is shown.
        GameObject go = MonoSingleton<GameObjectPool>.GetSingleton().Get(TipNodePath, SingletonBase<UIManager>.Instance.UITipNode);
        // As the last sibling, the new tip draws above earlier tips that are still showing.
        go.transform.SetAsLastSibling();
        go.GetComponent<UITipNode>().Show(text, props);
    }

    public static void PeelGoodFeeling(int value, Vector2 position, int layer)
    {
        GameObject go = MonoSingleton<GameObjectPool>.GetSingleton().Get(GoodFeelingPath, SingletonBase<UIManager>.Instance.UITipNode);
        go.transform.SetAsLastSibling();
        go.GetComponent<GoodFeelingTip>().Peek(value, position, layer);
    }

    public static Image Icon(Sprite sprite, Transform parent)
    {
        // The prefab must carry an Image; otherwise GetComponent gives null and setting the sprite
        // throws. The Text in Label follows the same rule.
        Image image = MonoSingleton<GameObjectPool>.GetSingleton().Get(IconPath, parent).GetComponent<Image>();
        image.sprite = sprite;
        return image;
    }

    public static Text Label(string text, Transform parent)
    {
        Text label = MonoSingleton<GameObjectPool>.GetSingleton().Get(LabelPath, parent).GetComponent<Text>();
        label.text = text;
        return label;
    }
}
