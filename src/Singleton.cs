using UnityEngine;

/// <summary>
/// Scene-wide single instance: Instance finds the scene's active component of type T and keeps it
/// until that object is destroyed.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));
                if (instance == null)
                {
                    Debug.LogError(typeof(T).Name + " is not found");
                }
            }
            return instance;
        }
    }
}

namespace DebugUtil
{
    /// <summary>
    /// The same singleton, under the name the debug tools use.
    /// </summary>
    public class Singleton<T> : global::Singleton<T> where T : MonoBehaviour
    {
    }
}
