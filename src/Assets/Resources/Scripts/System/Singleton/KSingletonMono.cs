using UnityEngine;

public abstract class KSingletonMono<T> : MonoBehaviour
{
    // Must be protected for inheritance    
    protected static T	msInstance;

    /// <summary>
    /// Returns null until a subclass assigns msInstance; nothing here sets it.
    /// </summary>
    public static T Instance
    {
        get
        {
            return msInstance;
        }
    }
}
