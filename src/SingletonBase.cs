/*
 * Lazily builds one shared T with its parameterless constructor the first time Instance or
 * GetSingleton is read; Instance does not call Init.
 */
using Game.Protocol;

public class SingletonBase<T> where T  : new ()
{
    static T instance;
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
    protected SingletonBase()
    {
        
    }
    public static T GetSingleton()
    {
        return SingletonBase<T>.Instance;
    }

    public virtual void Init()
    {
        
    }
}
