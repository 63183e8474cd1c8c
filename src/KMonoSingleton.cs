/*
 * Three generic base classes that give a component type one shared instance, created on first
 * access. The first two look for an existing object of that type in the scene and otherwise make a
 * new GameObject named after the type; only the first keeps it across scene loads. The third
 * builds its own object without searching the scene, keeps it across loads, and adds init and
 * destroy hooks.
 */
using UnityEngine;

public class KMonoSingletonPersistent<T> : MonoBehaviour where T : Component
{
	static protected T m_kInstance = null;
	public static T Instance
	{
		get
		{

			if (m_kInstance == null)
			{
				m_kInstance = (T)FindObjectOfType(typeof(T));
				if (m_kInstance == null)
				{
					GameObject kObject = new GameObject();
					kObject.name = typeof(T).ToString();
					m_kInstance = kObject.AddComponent<T>();
				}

				// Runs on every first lookup, including one that found an object already in the
				// scene.
				DontDestroyOnLoad(m_kInstance.gameObject);

			}
			return m_kInstance;
		}
	}



	public static void Destroy()
	{
		if (m_kInstance != null)
		{
			Destroy(m_kInstance.gameObject);
			m_kInstance = null;
		}
	}

	/// <summary>
	/// Clears the cached reference when Unity destroys the object, so the next access searches or
	/// creates again.
	/// </summary>
	void OnDestroy()
	{
		m_kInstance = null;
	}
}

public class KMonoSingleton<T> : MonoBehaviour where T : Component
{
	static protected T m_kInstance = null;
	public static T Instance
	{
		get
		{
			if (m_kInstance == null)
			{
				m_kInstance = (T)FindObjectOfType(typeof(T));
				if (m_kInstance == null)
				{
					GameObject kObject = new GameObject();
					kObject.name = typeof(T).ToString();
					m_kInstance = kObject.AddComponent<T>();
				}
			}
			return m_kInstance;
		}
	}



	public static void Destroy()
	{
		if (m_kInstance != null)
		{
			Destroy(m_kInstance.gameObject);
			m_kInstance = null;
		}
	}

	void OnDestroy()
	{
		m_kInstance = null;
	}

}





public class KMonoSingletonGeneratable<T> : MonoBehaviour where T : KMonoSingletonGeneratable<T>
{
    protected static T m_kInstance = null;
    public static T Instance
    {
        get
        {
            if (m_kInstance == null)
            {
                if (!KMonoSingletonGeneratable<T>.__generateInstance())
                {
                    return null;
                }
                // The init hook runs once per created instance, after the instance has been
                // stored.
                m_kInstance.__onSingletonInit();
            }
            return m_kInstance;
        }
    }
    /// <summary>
    /// Creates the instance if none exists, so it returns false only when AddComponent gives null.
    /// </summary>
    public static bool HasInstance
    {
        get
        {
            if (m_kInstance == null)
            {
                if (!KMonoSingletonGeneratable<T>.__generateInstance())
                {
                    return false;
                }
                m_kInstance.__onSingletonInit();
                return true;
            }
            return true;
        }
    }
    public static void Destroy()
    {
        if (m_kInstance != null)
        {
            GameObject gameObject = m_kInstance.gameObject;
            // The local copy is needed because the broadcast reaches OnDestroy, which sets
            // m_kInstance to null before __onSingletonDestroy runs.
            T instance = m_kInstance;
            gameObject.BroadcastMessage("OnDestroy", SendMessageOptions.DontRequireReceiver);
            instance.__onSingletonDestroy();
            UnityEngine.Object.Destroy(gameObject);
            m_kInstance = null;
        }
    }
    protected virtual void __onSingletonInit()
    {
    }
    protected virtual void __onSingletonDestroy()
    {
    }
    private static bool __generateInstance()
    {
        if (m_kInstance == null)
        {
            GameObject gameObject = new GameObject();
            gameObject.name = typeof(T).ToString();
            m_kInstance = gameObject.AddComponent<T>();
        }
        if (m_kInstance == null)
        {
            return false;
        }
        UnityEngine.Object.DontDestroyOnLoad(m_kInstance.gameObject);
        return true;
    }
    private void OnDestroy()
    {
        m_kInstance = null;
    }
}
