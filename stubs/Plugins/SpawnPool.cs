// Stand-in for PathologicalGames' SpawnPool (the PoolManager asset-store plug-in): named prefab pools; Spawn reuses a despawned instance or instantiates a new one, Despawn deactivates it and keeps it for reuse.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";

		private Dictionary<string, PrefabPool> mPrefabPools = new Dictionary<string, PrefabPool>();

		/// <summary>
		/// 以 prefabName 加入一个 PrefabPool，并按它的设置预生成实例
		/// </summary>
		public void CreatePrefabPool(PrefabPool prefabPool, string prefabName)
		{
			prefabPool.spawnPool = this;
			mPrefabPools[prefabName] = prefabPool;
			if (prefabPool.preloadDelay <= 0f && prefabPool.preloadFrames <= 1)
			{
				for (int i = 0; i < prefabPool.preloadAmount; i++)
				{
					prefabPool.NewInstance();
				}
			}
			else
			{
				StartCoroutine(PreloadOverTime(prefabPool));
			}
		}

		private IEnumerator PreloadOverTime(PrefabPool prefabPool)
		{
			yield return new WaitForSeconds(prefabPool.preloadDelay);
			int perFrame = Mathf.Max(1, Mathf.CeilToInt((float)prefabPool.preloadAmount / Mathf.Max(1, prefabPool.preloadFrames)));
			int made = 0;
			while (made < prefabPool.preloadAmount)
			{
				for (int i = 0; i < perFrame && made < prefabPool.preloadAmount; i++, made++)
				{
					prefabPool.NewInstance();
				}
				yield return null;
			}
		}

		/// <summary>
		/// 生成 prefabName 的一个实例（位于原点、已激活）；没有这个名字的 PrefabPool 时返回 null
		/// </summary>
		public Transform Spawn(string prefabName)
		{
			PrefabPool prefabPool;
			if (!mPrefabPools.TryGetValue(prefabName, out prefabPool))
			{
				return null;
			}
			return prefabPool.SpawnInstance();
		}

		/// <summary>
		/// 回收一个由本池生成的实例
		/// </summary>
		public void Despawn(Transform instance)
		{
			foreach (PrefabPool prefabPool in mPrefabPools.Values)
			{
				if (prefabPool.mSpawned.Contains(instance))
				{
					prefabPool.DespawnInstance(instance);
					return;
				}
			}
			Debug.LogWarning(string.Format("SpawnPool {0}: {1} was not spawned by this pool", poolName, instance.name));
		}

		/// <summary>
		/// 实例是否已被本池回收
		/// </summary>
		public bool IsDespawn(Transform instance)
		{
			foreach (PrefabPool prefabPool in mPrefabPools.Values)
			{
				if (prefabPool.mDespawned.Contains(instance))
				{
					return true;
				}
			}
			return false;
		}
	}
}
