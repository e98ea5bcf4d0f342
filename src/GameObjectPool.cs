using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Instances of views by path. A released instance is deactivated where it is and handed out
/// again by the next Get of its path.
/// </summary>
public class GameObjectPool : MonoSingleton<GameObjectPool>
{
    readonly Dictionary<string, List<GameObject>> m_Free = new Dictionary<string, List<GameObject>>();
    readonly Dictionary<GameObject, string> m_Paths = new Dictionary<GameObject, string>();

    public GameObject Get(string path, Transform parent)
    {
        List<GameObject> free;
        if (!m_Free.TryGetValue(path, out free))
        {
            free = new List<GameObject>();
            m_Free.Add(path, free);
        }
        GameObject go = null;
        // Instances destroyed since their release compare equal to null and are skipped.
        while (go == null && free.Count > 0)
        {
            go = free[free.Count - 1];
            free.RemoveAt(free.Count - 1);
        }
        if (go == null)
        {
            go = Instantiate(Resources.Load<GameObject>(path), parent);
            m_Paths.Add(go, path);
        }
        else
        {
            go.transform.SetParent(parent, false);
        }
        go.SetActive(true);
        return go;
    }

    public void Release(GameObject go, Transform parent = null)
    {
        go.SetActive(false);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        // Releasing twice keeps one entry; an object not made here is only deactivated.
        string path;
        if (m_Paths.TryGetValue(go, out path) && !m_Free[path].Contains(go))
        {
            m_Free[path].Add(go);
        }
    }
}
