/*
 * pIsInstance controls Destroy: pPrefab is destroyed only when it is flagged as an instance. The
 * reference is cleared in every case, and ReleaseGameObject clears it without destroying anything.
 */
using UnityEngine;

/// <summary>
/// 加载过的预设. 预设交给缓存池后 ReleaseGameObject 放手; Destroy 销毁自己持有的实例
/// </summary>
public class ResGameObject : ResObject
{
    public GameObject pPrefab;
    public bool pIsInstance;

    public void ReleaseGameObject()
    {
        pPrefab = null;
    }

    public override void Destroy()
    {
        if (pPrefab != null && pIsInstance)
        {
            Object.Destroy(pPrefab);
        }
        pPrefab = null;
    }
}
