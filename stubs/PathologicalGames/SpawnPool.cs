// Stands in for PoolManager's SpawnPool (PathologicalGames): copies of registered prefabs, kept inactive when despawned.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";
		public readonly Dictionary<string, PrefabPool> prefabPools = new Dictionary<string, PrefabPool>();

		public void CreatePrefabPool(PrefabPool prefabPool)
		{
			string name = prefabPool.prefab.name;
			PrefabPool old;
			if (prefabPools.TryGetValue(name, out old) && old != prefabPool)
			{
				prefabPool.spawned.AddRange(old.spawned);
				prefabPool.despawned.AddRange(old.despawned);
			}
			prefabPools[name] = prefabPool;
			for (int i = prefabPool.despawned.Count; i < prefabPool.preloadAmount; i++)
			{
				Transform inst = NewInstance(prefabPool);
				inst.gameObject.SetActive(false);
				prefabPool.despawned.Add(inst);
			}
		}

		public Transform Spawn(string prefabName)
		{
			PrefabPool pool;
			return prefabPools.TryGetValue(prefabName, out pool) ? Spawn(pool) : null;
		}

		Transform Spawn(PrefabPool pool)
		{
			pool.despawned.RemoveAll(t => t == null);
			pool.spawned.RemoveAll(t => t == null);
			Transform inst;
			if (pool.despawned.Count > 0)
			{
				inst = pool.despawned[0];
				pool.despawned.RemoveAt(0);
			}
			else if (pool.prefab == null)
				return null; // the prefab was destroyed (resources cleared): the caller registers it again
			else
				inst = NewInstance(pool);
			pool.spawned.Add(inst);
			inst.gameObject.SetActive(true);
			return inst;
		}

		Transform NewInstance(PrefabPool pool)
		{
			Transform inst = Instantiate(pool.prefab.gameObject).transform;
			inst.parent = transform;
			return inst;
		}

		public void Despawn(Transform instance)
		{
			foreach (PrefabPool pool in prefabPools.Values)
			{
				if (!pool.spawned.Remove(instance)) continue;
				pool.despawned.Add(instance);
				instance.gameObject.SetActive(false);
				instance.parent = transform;
				return;
			}
			Debug.LogError("SpawnPool " + poolName + ": " + instance.name + " was not spawned here");
		}

		public void DespawnAll()
		{
			foreach (PrefabPool pool in prefabPools.Values)
				foreach (Transform inst in pool.spawned.ToArray())
					if (inst != null) Despawn(inst);
		}
	}

	public class PrefabPool
	{
		public Transform prefab;
		public int preloadAmount = 1;
		public readonly List<Transform> spawned = new List<Transform>();
		public readonly List<Transform> despawned = new List<Transform>();

		public PrefabPool(Transform prefab) { this.prefab = prefab; }
	}
}
