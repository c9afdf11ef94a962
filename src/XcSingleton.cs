/// <summary>
/// Plain (non-component) singleton: one shared instance per type, made on first use.
/// </summary>
public class XcSingleton<T> where T : class, new()
{
    static T ms_instance = null;

    public static T Instance
    {
        get
        {
            if (null == ms_instance)
            {
                ms_instance = new T();
            }
            return ms_instance;
        }
    }
}
