// Stand-in for PathologicalGames' PrefabPool (the PoolManager asset-store plug-in): the instances of one prefab inside a SpawnPool.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class PrefabPool
	{
		public Transform prefab;

		// 加入 SpawnPool 时预先生成的实例数：延迟 preloadDelay 秒，分 preloadFrames 帧生成
		public int preloadAmount = 1;
		public int preloadFrames = 2;
		public float preloadDelay = 0f;

		internal SpawnPool spawnPool;
		internal List<Transform> mSpawned = new List<Transform>();
		internal List<Transform> mDespawned = new List<Transform>();

		public PrefabPool(Transform prefab)
		{
			this.prefab = prefab;
		}

		// 新建一个未激活的实例，放在池节点下
		internal Transform NewInstance()
		{
			Transform inst = Object.Instantiate<Transform>(prefab);
			inst.name = prefab.name + (mSpawned.Count + mDespawned.Count + 1).ToString("000");
			inst.gameObject.SetActive(false);
			inst.SetParent(spawnPool.transform, false);
			mDespawned.Add(inst);
			return inst;
		}

		// 取一个回收的实例，没有则新建；放到原点并激活
		internal Transform SpawnInstance()
		{
			if (mDespawned.Count == 0)
			{
				NewInstance();
			}
			Transform inst = mDespawned[0];
			mDespawned.RemoveAt(0);
			mSpawned.Add(inst);
			inst.SetParent(spawnPool.transform);
			// Always placed at the origin here, whereas the plug-in's SpawnInstance uses a given
			// position and rotation.
			inst.position = Vector3.zero;
			inst.rotation = Quaternion.identity;
			inst.gameObject.SetActive(true);
			return inst;
		}

		// 回收：放回池节点下并隐藏
		internal void DespawnInstance(Transform inst)
		{
			mSpawned.Remove(inst);
			mDespawned.Add(inst);
			inst.gameObject.SetActive(false);
			inst.SetParent(spawnPool.transform);
		}
	}
}
