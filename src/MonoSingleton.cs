/*
 * Keeps one T component per type T: CreateInstance makes a GameObject named after T under parent,
 * adds T and runs OnInit; Instance and GetSingleton return null before that.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    static T s_instance = null;

    public virtual void OnInit()
    {

    }

    public virtual void Dispose()
    {

    }

    void OnDestroy()
    {
        Dispose();
        // Clearing the slot after Dispose lets a later CreateInstance build a fresh object.
        s_instance = null;
    }

    public static T GetSingleton()
    {
        return s_instance;
    }

    public static T Instance
    {
        get { return s_instance; }
    }

    public static T CreateInstance(Transform parent)
    {
        if (s_instance != null)
        {
            return s_instance;
        }
        GameObject go = new GameObject(typeof(T).ToString());
        go.transform.SetParent(parent);
        s_instance = go.AddComponent<T>();
        s_instance.OnInit();
        return s_instance;
    }
}
