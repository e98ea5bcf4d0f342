using UnityEngine;

public static class Misc
{
    /// <summary>
    /// The first descendant named name (depth first, inactive ones included), or null.
    /// </summary>
    public static GameObject findChild(Transform parent, string name)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name)
            {
                return child.gameObject;
            }
            GameObject found = findChild(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
