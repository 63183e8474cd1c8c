// Stand-in for Stan's Assets' SA.Common.Pattern.Singleton<T> and SA.Analytics.Google.Manager (Stan's Assets plug-in): a self-creating component singleton; analytics does nothing.
using UnityEngine;

namespace SA.Common.Pattern
{
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T s_instance;

        public static T Instance
        {
            get
            {
                if (s_instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    s_instance = go.AddComponent<T>();
                }
                return s_instance;
            }
        }

        internal static bool HasInstance
        {
            get { return s_instance != null; }
        }
    }
}

namespace SA.Analytics.Google
{
    public static class Manager
    {
        public static void StartTracking()
        {
        }
    }
}
