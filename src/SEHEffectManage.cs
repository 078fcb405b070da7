/*
 * Effect prefabs are cached by name in mPrefabs on first request, and AdvanceResLoad warms that
 * cache with a fixed list. CreateEffect instantiates from the cache and records each copy in
 * mEffects, so Release can destroy them together.
 */
using System.Collections.Generic;
using UnityEngine;

// The race's effects: one-object views under Prefabs/Effects, loaded once, copied on demand and all destroyed by Release.
public class SEHEffectManage : SingletonNoMono<SEHEffectManage>
{
	const string PATH = "Prefabs/Effects/";
	static readonly string[] PRELOAD = { "UI_10002", "UI_10006", "EScamera_1", "EScamera_2", "EScamera_3" };

	Dictionary<string, GameObject> mPrefabs = new Dictionary<string, GameObject>();
	List<GameObject> mEffects = new List<GameObject>();

	public void AdvanceResLoad()
	{
		foreach (string name in PRELOAD)
		{
			GetPrefab(name);
		}
	}

	public GameObject CreateEffect(string _name, SEHEffectType _type)
	{
		GameObject prefab = GetPrefab(_name);
		if (prefab == null)
		{
			return null;
		}
		GameObject go = Object.Instantiate(prefab);
		go.name = _name;
		mEffects.Add(go);
		return go;
	}

	public void Release()
	{
		foreach (GameObject go in mEffects)
		{
			if (go != null)
			{
				Object.Destroy(go);
			}
		}
		mEffects.Clear();
	}

	GameObject GetPrefab(string _name)
	{
		GameObject prefab;
		// A failed load caches null too, so a missing name is not loaded again and CreateEffect
		// returns null for it.
		if (!mPrefabs.TryGetValue(_name, out prefab))
		{
			prefab = Resources.Load<GameObject>(PATH + _name);
			mPrefabs[_name] = prefab;
		}
		return prefab;
	}
}
