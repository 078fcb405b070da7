/*
 * Spawns pooled instances by name from the prop, road, effect, first general, UI and audio pools.
 * Each Spawn method asks its cached SpawnPool first. On a null result it loads the resource,
 * registers a new prefab pool with PoolsManager under that pool's name, takes an instance from it,
 * and keeps the loaded resource in mResList. CreatePool fills the cached handles on system init
 * and again after every level load; Spawn calls use the handles directly, so they need CreatePool
 * to have run. ClearRes destroys the kept resources when a level is about to unload or the system
 * is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;


public class GameSpawnManager : SystemBase
{
	#region Pool

	// Prop
	public const string PropPool = "Prop";
	// Road
	public const string RoadPool = "Road";
	// Effect
	public const string EffectPool = "Effect";
	// 通用
	public const string Pool1 = "Pool1";
	// 通用
	public const string Pool2 = "Pool2";
	// 通用
	public const string Pool3 = "Pool3";
	// UI
	public const string UIPool = "UI";
	//Audio
	public const string AudioPool = "Audio";

	/// <summary>
	/// Pool handles are looked up by name in CreatePool and replaced after each level load.
	/// </summary>
	private SpawnPool mPropPool = null;
	private SpawnPool mRoadPool = null;
	private SpawnPool mEffectPool = null;
	private SpawnPool mPool1 = null;
	private SpawnPool mPool2 = null;
	private SpawnPool mPool3 = null;
	private SpawnPool mUIPool = null;
	private SpawnPool mAudioPool = null;

	/// <summary>
	/// Holds the loaded resources whose prefabs back registered pools. ClearRes destroys each one
	/// and empties the list.
	/// </summary>
	List<ResObject> mResList = new List<ResObject>();

	#endregion

	#region instance manager function

	static object mLock = new object();
	static GameSpawnManager mInstance = null;

	/// <summary>
	/// Creates the single instance lazily on first access. The lock stops two threads from each
	/// creating one.
	/// </summary>
	public static GameSpawnManager Instance
	{
		get 
		{
			lock (mLock)
			{
				if (mInstance == null)
				{
					mInstance = new GameSpawnManager();
				}
				return mInstance;
			}
		}
	}

	#endregion

	protected override void OnInit()
	{
		base.OnInit();
	}

	#region Prop

	/// <summary>
	/// Returns an instance named name from the prop pool. When the pool yields none, it loads path
	/// and registers a prefab pool built with maxCount. It returns null if the load or the pool
	/// creation fails.
	/// </summary>
	public Transform SpawnProp(string name, string path, int maxCount = 1)
	{
		Transform trans = null;

		// A null path skips spawning entirely, even if name is already pooled.
		if (path != null)
		{
			trans = mPropPool.Spawn(name);

			// A miss means the prefab must be loaded and registered before an instance can be
			// taken.
			if (trans == null)
			{
				ResGameObject res = ObjectLoader.LoadGameObject(path);
				if (res != null)
				{
					PrefabPool pool = MonoSingleton<PoolsManager>.Instance.CreatePrefabItem(res.pPrefab.transform, maxCount);
					if (pool != null)
					{
						MonoSingleton<PoolsManager>.Instance.AddPrefabToPool(PropPool, pool, name);
						mResList.Add(res);
						
						// The first instance is taken through PoolsManager from the prefab pool
						// just registered under PropPool.
						trans = MonoSingleton<PoolsManager>.Instance.GetPrefabFromPool(PropPool, name);
						
						// The resource stays in mResList, so ClearRes can still destroy it later.
						res.ReleaseGameObject();
					}
					else
					{
						// Without a prefab pool, the loaded resource is destroyed and trans stays
						// null.
						res.Destroy();
					}
				}
			}
					
		}
		
		return trans;
	}

	/// <summary>
	/// Returns an instance to the prop pool. Nothing happens for a null instance or before
	/// CreatePool has looked the pool up.
	/// </summary>
	public void DespawnProp(Transform trans)
	{
		if (trans != null && mPropPool != null)
		{
			mPropPool.Despawn(trans);
		}
	}

	public void DespawnProp(GameObject go)
	{
		if (go != null && mPropPool != null)
		{
			mPropPool.Despawn(go.transform);
		}
	}

	#endregion

	#region Road

	/// <summary>
	/// Same load-on-miss path as SpawnProp, but registers under RoadPool.
	/// </summary>
	public Transform SpawnRoad(string name, string path, int maxCount = 1)
	{
		Transform trans = null;
		if (path != null)
		{
			trans = mRoadPool.Spawn(name);
			
			if (trans == null)
			{
				ResGameObject res = ObjectLoader.LoadGameObject(path);
				if (res != null)
				{
					PrefabPool pool = MonoSingleton<PoolsManager>.Instance.CreatePrefabItem(res.pPrefab.transform, maxCount);
					if (pool != null)
					{
						MonoSingleton<PoolsManager>.Instance.AddPrefabToPool(RoadPool, pool, name);
						mResList.Add(res);

						trans = MonoSingleton<PoolsManager>.Instance.GetPrefabFromPool(RoadPool, name);
						
						res.ReleaseGameObject();
					}
					else
					{
						res.Destroy();
					}
				}
			}
			
		}
		return trans;
	}

	public void DespawnRoad(Transform trans)
	{
		if (trans != null && mRoadPool != null)
		{
			mRoadPool.Despawn(trans);
		}
	}

	public void DespawnRoad(GameObject go)
	{
		if (go != null && mRoadPool != null)
		{
			mRoadPool.Despawn(go.transform);
		}
	}

	/// <summary>
	/// Returns every spawned road instance to the pool in one call.
	/// </summary>
	public void DespawnRoadAll()
	{
		if (mRoadPool != null)
		{
			mRoadPool.DespawnAll();
		}
	}

	#endregion

	#region Effect

	/// <summary>
	/// Loads from the fixed effects folder with maxCount 1 and moves the instance to pos. For
	/// example, name "Hit" loads "Prefabs/Effects/Hit".
	/// </summary>
	public Transform SpawnEffect_Pos(string name, Vector3 pos)
	{
		Transform trans = SpawnEffect(name, "Prefabs/Effects/" + name, 1);
		if (trans != null)
		{
			trans.position = pos;
		}
		return trans;
	}
	public Transform SpawnEffect(string name)
	{
		return SpawnEffect(name, "Prefabs/Effects/" + name, 1);
	}


	/// <summary>
	/// Same load-on-miss path as SpawnProp, but registers under EffectPool.
	/// </summary>
	public Transform SpawnEffect(string name, string path, int maxCount = 1)
	{
		Transform trans = null;

		if (path != null)
		{
			trans = mEffectPool.Spawn(name);

			if (trans == null)
			{
				ResGameObject res = ObjectLoader.LoadGameObject(path);
				if (res != null)
				{
					PrefabPool pool = MonoSingleton<PoolsManager>.Instance.CreatePrefabItem(res.pPrefab.transform, maxCount);
					if (pool != null)
					{
						MonoSingleton<PoolsManager>.Instance.AddPrefabToPool(EffectPool, pool, name);
						mResList.Add(res);

						trans = MonoSingleton<PoolsManager>.Instance.GetPrefabFromPool(EffectPool, name);
						
						res.ReleaseGameObject();
					}
					else
					{
						res.Destroy();
					}
				}
			}
			
		}
		return trans;
	}

	public void DespawnEffect(Transform trans)
	{
		if (trans != null && mEffectPool != null)
		{
			mEffectPool.Despawn(trans);
		}
	}

	public void DespawnEffect(GameObject go)
	{
		if (go != null && mEffectPool != null)
		{
			mEffectPool.Despawn(go.transform);
		}
	}

	#endregion

	#region Pool1

	/// <summary>
	/// Same load-on-miss path as SpawnProp, but registers under Pool1.
	/// </summary>
	public Transform SpawnPool1(string name, string path, int maxCount = 1)
	{
		Transform trans = null;
		if (path != null)
		{
			trans = mPool1.Spawn(name);
			
			if (trans == null)
			{
				ResGameObject res = ObjectLoader.LoadGameObject(path);
				if (res != null)
				{
					PrefabPool pool = MonoSingleton<PoolsManager>.Instance.CreatePrefabItem(res.pPrefab.transform, maxCount);
					if (pool != null)
					{
						MonoSingleton<PoolsManager>.Instance.AddPrefabToPool(Pool1, pool, name);
						mResList.Add(res);

						trans = MonoSingleton<PoolsManager>.Instance.GetPrefabFromPool(Pool1, name);
						
						res.ReleaseGameObject();
					}
					else
					{
						res.Destroy();
					}
				}

			}
			
		}
		return trans;
	}

	/// <summary>
	/// Only the argument is null-checked, so mPool1 must already be looked up by CreatePool.
	/// </summary>
	public void DespawnPool1(Transform trans)
	{
		if (trans != null)
		{
			mPool1.Despawn(trans);
		}
	}

	public void DespawnPool1(GameObject go)
	{
		if (go != null)
		{
			mPool1.Despawn(go.transform);
		}
	}

	#endregion

	#region UI

	/// <summary>
	/// Same load-on-miss path as SpawnProp, but registers under UIPool.
	/// </summary>
	public Transform SpawnUI(string name, string path, int maxCount = 1)
	{
		Transform trans = null;
		if (path != null)
		{
			trans = mUIPool.Spawn(name);
			
			if (trans == null)
			{
				ResGameObject res = ObjectLoader.LoadGameObject(path);
				if (res != null)
				{
					PrefabPool pool = MonoSingleton<PoolsManager>.Instance.CreatePrefabItem(res.pPrefab.transform, maxCount);
					if (pool != null)
					{
						MonoSingleton<PoolsManager>.Instance.AddPrefabToPool(UIPool, pool, name);
						mResList.Add(res);

						trans = MonoSingleton<PoolsManager>.Instance.GetPrefabFromPool(UIPool, name);
						
						res.ReleaseGameObject();
					}
					else
					{
						res.Destroy();
					}
				}
				
			}
			
		}
		return trans;
	}
	
	public void DespawnUI(Transform trans)
	{
		if (trans != null && mUIPool != null)
		{
			mUIPool.Despawn(trans);
		}
	}
	
	public void DespawnUI(GameObject go)
	{
		if (go != null && mUIPool != null)
		{
			mUIPool.Despawn(go.transform);
		}
	}

	#endregion

	#region Audio

	/// <summary>
	/// Builds the prefab itself instead of loading one. On a miss, it loads the AudioClip at
	/// Audio/name, so path is only checked for null, and wraps the clip in a new GameObject with an
	/// AudioSource. For example, name "Jump" loads "Audio/Jump".
	/// </summary>
	public Transform SpawnAudio(string name, string path, int maxCount = 1)
	{
		Transform trans = null;
		if (path != null)
		{
			trans = mAudioPool.Spawn(name);
			
			if (trans == null)
			{
				AudioClip clip = Resources.Load<AudioClip>(string.Format("Audio/{0}", name));
				if (clip == null)
				{
					// Logs that the sound does not exist, and returns before any object is
					// created.
					Debug.LogError("没有这个声音");
					return null;
				}
				// This wrapper resource is not added to mResList, so ClearRes does not destroy it.
				ResGameObject res = new ResGameObject();
				res.pPrefab = new GameObject(name);
				res.pGameObject = new GameObject(name);
				AudioSource audio = res.pPrefab.AddComponent<AudioSource>();
				// The prefab's source starts disabled, with the clip already assigned.
				audio.enabled = false;
				audio.clip = clip;

				PrefabPool pool = MonoSingleton<PoolsManager>.Instance.CreatePrefabItem(res.pPrefab.transform, maxCount);
				if (pool != null)
				{
					MonoSingleton<PoolsManager>.Instance.AddPrefabToPool(AudioPool, pool, name);
					
					trans = MonoSingleton<PoolsManager>.Instance.GetPrefabFromPool(AudioPool, name);
					
					res.ReleaseGameObject();
				}
				else
				{
					res.Destroy();
				}
				
			}
			
		}
		return trans;
	}
	
	public void DespawnAudio(Transform trans)
	{
		if (trans != null && mAudioPool != null)
		{
			mAudioPool.Despawn(trans);
		}
	}
	
	public void DespawnAudio(GameObject go)
	{
		if (go != null && mAudioPool != null)
		{
			mAudioPool.Despawn(go.transform);
		}
	}
	
	#endregion 

	/// <summary>
	/// Looks up each cached handle by its pool name constant in PoolsManager.
	/// </summary>
	void CreatePool()
	{
		mPropPool = MonoSingleton<PoolsManager>.Instance.GetPoolByName(PropPool);
		mRoadPool = MonoSingleton<PoolsManager>.Instance.GetPoolByName(RoadPool);
		mEffectPool = MonoSingleton<PoolsManager>.Instance.GetPoolByName(EffectPool);
		mPool1 = MonoSingleton<PoolsManager>.Instance.GetPoolByName(Pool1);
		mUIPool = MonoSingleton<PoolsManager>.Instance.GetPoolByName(UIPool);
		mAudioPool = MonoSingleton<PoolsManager>.Instance.GetPoolByName(AudioPool);
	}
	
	protected override void OnSystemInit()
	{
		base.OnSystemInit();

		CreatePool();
	}

	/// <summary>
	/// The lookups run again after a level loads, so later spawns use the pools that exist in the
	/// new level.
	/// </summary>
	protected override void OnSystemLevelWasLoaded(int levelId)
	{
		base.OnSystemLevelWasLoaded(levelId);

		CreatePool();
	}

	/// <summary>
	/// Kept resources are destroyed before the level unloads.
	/// </summary>
	protected override void OnSystemLevelGoingUnload()
	{
		base.OnSystemLevelGoingUnload();
		ClearRes();
	}

	protected override void OnSystemDestroy()
	{
		base.OnSystemDestroy();
		ClearRes();
	}

	#region Clear

	/// <summary>
	/// Destroys every kept resource in the order it was loaded, then empties the list. An empty
	/// list is a no-op.
	/// </summary>
	public void ClearRes()
	{
		if (mResList != null && mResList.Count > 0)
		{
			for (int i = 0; i < mResList.Count; i++)
			{
				mResList[i].Destroy();
			}
			mResList.Clear();
		}
	}

	#endregion
}
