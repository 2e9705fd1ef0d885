/*
 * Loads sprites, materials and prefabs from Resources by path. Prefabs come back wrapped in a
 * ResGameObject that holds either the asset itself or a fresh instance of it.
 */
using UnityEngine;

/// <summary>
/// 资源加载: 图片, 材质和预设都从 Resources 按路径加载
/// </summary>
public static class ObjectLoader
{
    public static Sprite GetSpriteBySpriteHolder(string path)
    {
        return Resources.Load<Sprite>(path);
    }

    public static Material GetMaterialByMaterialHolder(string path)
    {
        return Resources.Load<Material>(path);
    }

    /// <summary>
    /// 加载预设, 资源不存在时返回 null. isInstantiate 为 true 时持有的是一份实例而不是预设本身
    /// </summary>
    public static ResGameObject LoadGameObject(string path, bool isInstantiate)
    {
        GameObject prefab = Resources.Load<GameObject>(path);
        if (prefab == null)
        {
            Debug.LogError("Missing Object " + path);
            return null;
        }
        ResGameObject res = new ResGameObject();
        // With isInstantiate each call makes a new scene object; without it, pPrefab is the shared
        // asset and pIsInstance records which one the caller got.
        res.pPrefab = isInstantiate ? Object.Instantiate(prefab) : prefab;
        res.pIsInstance = isInstantiate;
        return res;
    }
}
