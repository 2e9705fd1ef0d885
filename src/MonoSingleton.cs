using UnityEngine;

/// <summary>
/// MonoBehaviour单例: 第一次使用 Instance 时挂在一个以 T 命名的新 GameObject 上,
/// 切换场景不销毁, 创建后调用一次 Init
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T mInstance;

    public static T Instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                mInstance = go.AddComponent<T>();
                mInstance.Init();
            }
            return mInstance;
        }
    }

    public virtual void Init()
    {
    }
}
