/// <summary>
/// 非MonoBehaviour单例: Instance 第一次使用时创建
/// </summary>
public class SingletonNoMono<T> where T : new()
{
    /// <summary>
    /// Static per closed generic type, so each T has its own instance.
    /// </summary>
    private static T mInstance;

    public static T Instance
    {
        get
        {
            // The first access builds T with its parameterless constructor. Later accesses return
            // that same object.
            if (mInstance == null)
            {
                mInstance = new T();
            }
            return mInstance;
        }
    }
}
