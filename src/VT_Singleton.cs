using UnityEngine;

/// <summary>
/// One shared component of type T. Awake makes this component the instance; read before any exists,
/// Instance creates a GameObject named after T with a T on it.
/// </summary>
public class VT_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return instance;
        }
    }

    protected virtual void Awake()
    {
        instance = this as T;
    }
}
