/*
 * Creates the one T on the first read of Instance and returns that same object after that;
 * subclasses may also set msInstance directly.
 */
namespace PelveVio
{
    // Plain (non-Mono) singleton, same shape as KSingleton<T>.
    public abstract class Singleton<T> where T : new()
    {
        protected static T msInstance;

        public static T Instance
        {
            get
            {
                if (null == msInstance)
                {
                    msInstance = new T();
                }
                return msInstance;
            }
        }
    }
}
