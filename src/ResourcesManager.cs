/*
 * Loads an asset of a given type from a Resources path through one shared instance.
 */
using UnityEngine;

public class ResourcesManager : MonoSingleton<ResourcesManager>
{
    public T LoadAsset<T>(string path) where T : Object
    {
        return Resources.Load<T>(path);
    }
}
