/*
 * Lazily created singleton that hands out pooled instances from named spawn pools for props,
 * roads, effects, pool 1, UI and audio. Each Spawn method first asks its pool for the name, and on
 * a miss it loads the asset from path. For audio it instead builds a GameObject with an
 * AudioSource. It then registers a new prefab pool under that name and spawns from it. Loaded
 * resources are kept in mResList until a level unloads or the system is destroyed, when ClearRes
 * destroys them. Pool handles are fetched on system init and again after every level load.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameSpawnManager : SystemBase
{
	public const string PropPool = "PropPool";

	public const string RoadPool = "RoadPool";

	public const string EffectPool = "EffectPool";

	public const string Pool1 = "Pool1";

	public const string Pool2 = "Pool2";

	public const string Pool3 = "Pool3";

	public const string UIPool = "UIPool";

	public const string AudioPool = "AudioPool";

	/// <summary>
	/// Cached pool handles that CreatePool looks up by name; every Spawn and Despawn call goes
	/// through one of them.
	/// </summary>
	private PathologicalGames.SpawnPool mPropPool;

	private PathologicalGames.SpawnPool mRoadPool;

	private PathologicalGames.SpawnPool mEffectPool;

	private PathologicalGames.SpawnPool mPool1;

	private PathologicalGames.SpawnPool mPool2;

	private PathologicalGames.SpawnPool mPool3;

	private PathologicalGames.SpawnPool mUIPool;

	private PathologicalGames.SpawnPool mAudioPool;

	/// <summary>
	/// Every resource loaded on a pool miss, kept until ClearRes destroys it.
	/// </summary>
	private List<ResObject> mResList = new List<ResObject>();

	/// <summary>
	/// A static lock, so that concurrent first calls to Instance create only one object.
	/// </summary>
	private static object mLock = new object();

	private static GameSpawnManager mInstance = null;

	public static GameSpawnManager Instance
	{
		get
		{
			object obj = GameSpawnManager.mLock;
			lock (obj)
			{
				if (GameSpawnManager.mInstance == null)
				{
					GameSpawnManager.mInstance = new GameSpawnManager();
				}
				return GameSpawnManager.mInstance;
			}
		}
	}

	protected override void OnInit()
	{
		base.OnInit();
	}

	/// <summary>
	/// Returns null when path is null, even if a pool for name already exists. The name is the pool
	/// key, and path is read only on a miss, so a repeat call the pool can serve skips loading.
	/// </summary>
	public Transform SpawnProp(string name, string path, int maxCount = 1)
	{
		Transform result = null;
		if (path != null)
		{
			string text = name;
			// A null result is taken to mean no prefab of this name is registered yet.
			result = this.mPropPool.Spawn(text);
			if (result == null)
			{
				ResGameObject resGameObject = ObjectLoader.LoadGameObject(path, false);
				if (resGameObject != null)
				{
					// If the prefab pool cannot be created, the loaded resource is destroyed at
					// once instead of being recorded.
					PathologicalGames.PrefabPool prefabPool = MonoSingleton<PoolsManager>.Instance.CreatePrefabItem(resGameObject.pPrefab.transform, maxCount, 1, 0f);
					if (prefabPool != null)
					{
						MonoSingleton<PoolsManager>.Instance.AddPrefabToPool("PropPool", prefabPool, text);
						// Recorded before spawning, so that ClearRes destroys it when the level
						// unloads or the system is destroyed.
						this.mResList.Add(resGameObject);
						// The first instance comes from PoolsManager by pool name and key, not
						// from the cached pool handle.
						result = MonoSingleton<PoolsManager>.Instance.GetPrefabFromPool("PropPool", text);
						resGameObject.ReleaseGameObject();
					}
					else
					{
						resGameObject.Destroy();
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Null is ignored; anything else is handed back to the prop pool.
	/// </summary>
	public void DespawnProp(Transform trans)
	{
		if (trans != null)
		{
			this.mPropPool.Despawn(trans);
		}
	}

	public void DespawnProp(GameObject go)
	{
		if (go != null)
		{
			this.mPropPool.Despawn(go.transform);
		}
	}

	/// <summary>
	/// Same look-up, load on miss and register flow as SpawnProp, against the road pool.
	/// </summary>
	public Transform SpawnRoad(string name, string path, int maxCount = 1)
	{
		Transform result = null;
		if (path != null)
		{
			string text = name;
			result = this.mRoadPool.Spawn(text);
			if (result == null)
			{
				ResGameObject resGameObject = ObjectLoader.LoadGameObject(path, false);
				if (resGameObject != null)
				{
					PathologicalGames.PrefabPool prefabPool = MonoSingleton<PoolsManager>.Instance.CreatePrefabItem(resGameObject.pPrefab.transform, maxCount, 1, 0f);
					if (prefabPool != null)
					{
						MonoSingleton<PoolsManager>.Instance.AddPrefabToPool("RoadPool", prefabPool, text);
						this.mResList.Add(resGameObject);
						result = MonoSingleton<PoolsManager>.Instance.GetPrefabFromPool("RoadPool", text);
						resGameObject.ReleaseGameObject();
					}
					else
					{
						resGameObject.Destroy();
					}
				}
			}
		}
		return result;
	}

	public void DespawnRoad(Transform trans)
	{
		if (trans != null)
		{
			this.mRoadPool.Despawn(trans);
		}
	}

	public void DespawnRoad(GameObject go)
	{
		if (go != null)
		{
			this.mRoadPool.Despawn(go.transform);
		}
	}

	/// <summary>
	/// Same flow as SpawnProp, against the effect pool.
	/// </summary>
	public Transform SpawnEffect(string name, string path, int maxCount = 1)
	{
		Transform result = null;
		if (path != null)
		{
			string text = name;
			result = this.mEffectPool.Spawn(text);
			if (result == null)
			{
				ResGameObject resGameObject = ObjectLoader.LoadGameObject(path, false);
				if (resGameObject != null)
				{
					PathologicalGames.PrefabPool prefabPool = MonoSingleton<PoolsManager>.Instance.CreatePrefabItem(resGameObject.pPrefab.transform, maxCount, 1, 0f);
					if (prefabPool != null)
					{
						MonoSingleton<PoolsManager>.Instance.AddPrefabToPool("EffectPool", prefabPool, text);
						if (this.mResList != null)
						{
							this.mResList.Add(resGameObject);
						}
						result = MonoSingleton<PoolsManager>.Instance.GetPrefabFromPool("EffectPool", text);
						resGameObject.ReleaseGameObject();
					}
					else
					{
						resGameObject.Destroy();
					}
				}
			}
		}
		return result;
	}

	public void DespawnEffect(Transform trans)
	{
		if (trans != null)
		{
			this.mEffectPool.Despawn(trans);
		}
	}

	public void DespawnEffect(GameObject go)
	{
		if (go != null)
		{
			this.DespawnEffect(go.transform);
		}
	}

	public bool IsDespawnEffect(Transform trans)
	{
		return this.mEffectPool.IsDespawn(trans);
	}

	/// <summary>
	/// Same flow as SpawnProp, against pool 1.
	/// </summary>
	public Transform SpawnPool1(string name, string path, int maxCount = 1)
	{
		Transform result = null;
		if (path != null)
		{
			string text = name;
			result = this.mPool1.Spawn(text);
			if (result == null)
			{
				ResGameObject resGameObject = ObjectLoader.LoadGameObject(path, false);
				if (resGameObject != null)
				{
					PathologicalGames.PrefabPool prefabPool = MonoSingleton<PoolsManager>.Instance.CreatePrefabItem(resGameObject.pPrefab.transform, maxCount, 1, 0f);
					if (prefabPool != null)
					{
						MonoSingleton<PoolsManager>.Instance.AddPrefabToPool("Pool1", prefabPool, text);
						this.mResList.Add(resGameObject);
						result = MonoSingleton<PoolsManager>.Instance.GetPrefabFromPool("Pool1", text);
						resGameObject.ReleaseGameObject();
					}
					else
					{
						resGameObject.Destroy();
					}
				}
			}
		}
		return result;
	}

	public void DespawnPool1(Transform trans)
	{
		if (trans != null)
		{
			this.mPool1.Despawn(trans);
		}
	}

	public void DespawnPool1(GameObject go)
	{
		if (go != null)
		{
			this.mPool1.Despawn(go.transform);
		}
	}

	/// <summary>
	/// Same flow as SpawnProp, against the UI pool.
	/// </summary>
	public Transform SpawnUI(string name, string path, int maxCount = 1)
	{
		Transform result = null;
		if (path != null)
		{
			string text = name;
			result = this.mUIPool.Spawn(text);
			if (result == null)
			{
				ResGameObject resGameObject = ObjectLoader.LoadGameObject(path, false);
				if (resGameObject != null)
				{
					PathologicalGames.PrefabPool prefabPool = MonoSingleton<PoolsManager>.Instance.CreatePrefabItem(resGameObject.pPrefab.transform, maxCount, 1, 0f);
					if (prefabPool != null)
					{
						MonoSingleton<PoolsManager>.Instance.AddPrefabToPool("UIPool", prefabPool, text);
						this.mResList.Add(resGameObject);
						result = MonoSingleton<PoolsManager>.Instance.GetPrefabFromPool("UIPool", text);
						resGameObject.ReleaseGameObject();
					}
					else
					{
						resGameObject.Destroy();
					}
				}
			}
		}
		return result;
	}

	public void DespawnUI(Transform trans)
	{
		if (trans != null)
		{
			this.mUIPool.Despawn(trans);
		}
	}

	public void DespawnUI(GameObject go)
	{
		if (go != null)
		{
			this.mUIPool.Despawn(go.transform);
		}
	}

	public bool IsDespawnUI(Transform trans)
	{
		return this.mUIPool.IsDespawn(trans);
	}

	/// <summary>
	/// Path only has to be non-null and is never loaded. On a miss the prefab is a new GameObject
	/// called name, with a disabled AudioSource whose clip comes from Resources, so the name
	/// "click" loads Audio/click.
	/// </summary>
	public Transform SpawnAudio(string name, string path, int maxCount = 1)
	{
		Transform result = null;
		if (path != null)
		{
			string text = name;
			result = this.mAudioPool.Spawn(text);
			if (result == null)
			{
				ResGameObject resGameObject = new ResGameObject();
				resGameObject.pPrefab = new GameObject(name);
				AudioSource audioSource = resGameObject.pPrefab.AddComponent<AudioSource>();
				audioSource.enabled = false;
				// Resources.Load returns null when no clip exists at that path, and the pool is
				// still created with a source that has no clip.
				audioSource.clip = Resources.Load<AudioClip>(string.Format("Audio/{0}", name));
				PathologicalGames.PrefabPool prefabPool = MonoSingleton<PoolsManager>.Instance.CreatePrefabItem(resGameObject.pPrefab.transform, maxCount, 1, 0f);
				if (prefabPool != null)
				{
					MonoSingleton<PoolsManager>.Instance.AddPrefabToPool("AudioPool", prefabPool, text);
					this.mResList.Add(resGameObject);
					result = MonoSingleton<PoolsManager>.Instance.GetPrefabFromPool("AudioPool", text);
					resGameObject.ReleaseGameObject();
				}
				else
				{
					resGameObject.Destroy();
				}
			}
		}
		return result;
	}

	public void DespawnAudio(Transform trans)
	{
		if (trans != null)
		{
			this.mAudioPool.Despawn(trans);
		}
	}

	public void DespawnAudio(GameObject go)
	{
		if (go != null)
		{
			this.mAudioPool.Despawn(go.transform);
		}
	}

	/// <summary>
	/// Rebinds the cached handles by name, so that handles from an unloaded level are not reused.
	/// </summary>
	private void CreatePool()
	{
		this.mPropPool = MonoSingleton<PoolsManager>.Instance.GetPoolByName("PropPool");
		this.mRoadPool = MonoSingleton<PoolsManager>.Instance.GetPoolByName("RoadPool");
		this.mEffectPool = MonoSingleton<PoolsManager>.Instance.GetPoolByName("EffectPool");
		this.mPool1 = MonoSingleton<PoolsManager>.Instance.GetPoolByName("Pool1");
		this.mUIPool = MonoSingleton<PoolsManager>.Instance.GetPoolByName("UIPool");
		this.mAudioPool = MonoSingleton<PoolsManager>.Instance.GetPoolByName("AudioPool");
	}

	protected override void OnSystemInit()
	{
		base.OnSystemInit();
		this.CreatePool();
	}

	protected override void OnSystemLevelWasLoaded(int levelId)
	{
		base.OnSystemLevelWasLoaded(levelId);
		// Pools are looked up again after each level load.
		this.CreatePool();
	}

	protected override void OnSystemLevelGoingUnload()
	{
		base.OnSystemLevelGoingUnload();
		// Loaded resources are destroyed before the level goes away, ahead of the new lookup in
		// OnSystemLevelWasLoaded.
		this.ClearRes();
	}

	protected override void OnSystemDestroy()
	{
		base.OnSystemDestroy();
		this.ClearRes();
	}

	/// <summary>
	/// Destroys every recorded resource and empties the list, so a second call does nothing;
	/// spawned instances are not despawned here.
	/// </summary>
	public void ClearRes()
	{
		if (this.mResList != null && this.mResList.Count > 0)
		{
			for (int i = 0; i < this.mResList.Count; i++)
			{
				this.mResList[i].Destroy();
			}
			this.mResList.Clear();
		}
	}
}
