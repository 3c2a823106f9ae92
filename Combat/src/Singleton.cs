/*
 * Three singleton helpers: a lazily created plain object and two MonoBehaviour bases that register
 * themselves in Awake. Both behaviour bases clear the static Instance in OnDestroy only when the
 * destroyed object is the registered one.
 */
using UnityEngine;

public class Singleton<T> where T : new()
{
    static T sm_instance = default(T);

    static public T Instance
    {
        get
        {
            if (sm_instance == null)
            {
                if (default(T) == null) // reference-type
                {
                    sm_instance = new T();
                }
                else // value-type
                {
                    sm_instance = default(T);
                }
            }
            return sm_instance;
        }
    }
}

public class SingletonBehaviour<T> : MonoBehaviour where T : SingletonBehaviour<T>
{
    public static T Instance { get; private set; }

    public virtual void Awake()
    {
        // A second instance still replaces the first as Instance; only a warning is logged.
        if (Instance != null) { Debug.LogWarning("Creating multiple instances of SingletonBehaviour<" + typeof(T) + ">"); }

        Instance = this as T;
    }

    public virtual void OnDestroy()
    {
        // Only clear the instance if it is this object
        if (ReferenceEquals(Instance, this))
        {
            Instance = null;
        }
    }
}

public class SingletonPersistentBehaviour<T> : MonoBehaviour where T : SingletonPersistentBehaviour<T>
{
    public static T Instance { get; private set; }

    void Awake()
    {
        AwakeBase();
    }

    protected bool AwakeBase()
    {
        // The first persistent instance wins: any later one destroys its whole game object, and
        // AwakeBase returns false, which a subclass calling it can check.
        if (Instance != null)
        {
            if (gameObject == Instance.gameObject)
                Debug.LogError("Two same SingletonPersistentBehaviour in same gameobject");

            Destroy(gameObject);
            return false;
        }

        Instance = this as T;
        // Keeps the surviving instance's game object alive across scene loads.
        DontDestroyOnLoad(gameObject);

        return true;
    }

    public virtual void OnDestroy()
    {
        // Only clear the instance if it is this object
        if (ReferenceEquals(Instance, this))
        {   
            Instance = null;
        }
    }
}
