/// <summary>
/// Lazy singleton: Instance creates a T with new() on first read and reuses it after that; Exists
/// checks for it without creating one.
/// </summary>
public abstract class KSingleton<T> where T : new()
{
    // Must be protected for inheritance    
    protected static T	msInstance;

	// Nobody can create KSingleton    
    protected KSingleton() 
    {
    }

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
    public static bool Exists
    {
        get
        {
            return (null != msInstance);
        }
    }    
}
