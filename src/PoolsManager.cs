// The game's pool holder: the named SpawnPools on one kept object.
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class PoolsManager : MonoSingleton<PoolsManager>
{
	static readonly string[] POOL_NAMES = { "Prop", "Road", "Effect", "Pool1", "Pool2", "Pool3", "UI", "Audio" };

	Dictionary<string, SpawnPool> mPools = new Dictionary<string, SpawnPool>();

	void Awake()
	{
		foreach (string poolName in POOL_NAMES)
		{
			SpawnPool pool = gameObject.AddComponent<SpawnPool>();
			pool.poolName = poolName;
			mPools[poolName] = pool;
		}
	}

	public SpawnPool GetPoolByName(string poolName)
	{
		SpawnPool pool;
		return mPools.TryGetValue(poolName, out pool) ? pool : null;
	}

	// A pool of the prefab with maxCount copies made ahead.
	public PrefabPool CreatePrefabItem(Transform prefab, int maxCount)
	{
		PrefabPool pool = new PrefabPool(prefab);
		pool.preloadAmount = maxCount;
		return pool;
	}

	// Registers the prefab pool in the named pool under key (the name Spawn finds it by).
	public void AddPrefabToPool(string poolName, PrefabPool pool, string key)
	{
		pool.prefab.name = key;
		GetPoolByName(poolName).CreatePrefabPool(pool);
	}

	public Transform GetPrefabFromPool(string poolName, string key)
	{
		return GetPoolByName(poolName).Spawn(key);
	}
}
