using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Holds the game's named SpawnPools (PropPool, RoadPool, EffectPool, ...) as children of its own
/// object, which survives scene loads; a pool is created the first time its name is asked for.
/// </summary>
public class PoolsManager : MonoSingleton<PoolsManager>
{
	private Dictionary<string, SpawnPool> mDicPool = new Dictionary<string, SpawnPool>();

	public SpawnPool GetPoolByName(string poolName)
	{
		SpawnPool pool;
		if (!mDicPool.TryGetValue(poolName, out pool) || pool == null)
		{
			GameObject go = new GameObject(poolName);
			go.transform.SetParent(transform);
			pool = go.AddComponent<SpawnPool>();
			pool.poolName = poolName;
			mDicPool[poolName] = pool;
		}
		return pool;
	}

	/// <summary>
	/// 为预设体创建 PrefabPool：加入池时预生成 preloadAmount 个实例（延迟 preloadDelay 秒，分 preloadFrames 帧）
	/// </summary>
	public PrefabPool CreatePrefabItem(Transform prefab, int preloadAmount, int preloadFrames, float preloadDelay)
	{
		if (prefab == null)
		{
			return null;
		}
		PrefabPool prefabPool = new PrefabPool(prefab);
		prefabPool.preloadAmount = preloadAmount;
		prefabPool.preloadFrames = preloadFrames;
		prefabPool.preloadDelay = preloadDelay;
		return prefabPool;
	}

	public void AddPrefabToPool(string poolName, PrefabPool prefabPool, string prefabName)
	{
		GetPoolByName(poolName).CreatePrefabPool(prefabPool, prefabName);
	}

	public Transform GetPrefabFromPool(string poolName, string prefabName)
	{
		return GetPoolByName(poolName).Spawn(prefabName);
	}
}
