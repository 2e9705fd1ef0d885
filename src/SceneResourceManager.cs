/*
 * Objects are pooled by GameObject name. GetScene renames each fresh instance to name, so Recycle
 * later files it under the key GetScene looks up. Pooled objects that were destroyed are skipped
 * when popped. Nothing here destroys pooled objects or caps how many are kept.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 场景物体缓存: GetScene 优先取回收过的同名物体, 没有时按 string.Format(path, name) 加载一份;
/// Recycle 把物体关掉收回
/// </summary>
public class SceneResourceManager : SingletonNoMono<SceneResourceManager>
{
    /// <summary>
    /// One stack per name. A stack stays in the dictionary even when it is empty.
    /// </summary>
    private Dictionary<string, Stack<GameObject>> mRecycled = new Dictionary<string, Stack<GameObject>>();

    public GameObject GetScene(string name, string path)
    {
        Stack<GameObject> stack;
        if (mRecycled.TryGetValue(name, out stack))
        {
            // Pops until a live object appears. Entries destroyed while pooled read as null and
            // are dropped.
            while (stack.Count > 0)
            {
                GameObject recycled = stack.Pop();
                if (recycled != null)
                {
                    // Comes back unparented with the transform it had when recycled, only
                    // reactivated.
                    recycled.SetActive(true);
                    return recycled;
                }
            }
        }
        GameObject prefab = Resources.Load<GameObject>(string.Format(path, name));
        if (prefab == null)
        {
            Debug.LogError("Missing Object " + string.Format(path, name));
            return null;
        }
        GameObject go = Object.Instantiate(prefab);
        // Instantiate names the copy with a "(Clone)" suffix. Without this rename, Recycle would
        // use a different key than GetScene.
        go.name = name;
        return go;
    }

    public void Recycle(GameObject go)
    {
        Stack<GameObject> stack;
        if (!mRecycled.TryGetValue(go.name, out stack))
        {
            stack = new Stack<GameObject>();
            mRecycled.Add(go.name, stack);
        }
        go.SetActive(false);
        // Detaching to the scene root keeps pooled objects alive if their former parent is
        // destroyed.
        go.transform.SetParent(null);
        stack.Push(go);
    }
}
