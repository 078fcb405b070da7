// The track: builds a level's roads end to end and the items on them, and updates the items each frame around the runner.
using System.Collections.Generic;
using UnityEngine;

public class SceneSectionManager : MonoSingleton<SceneSectionManager>
{
	// The runner the items react to, set by the game that runs (MB's MoveBallManage, RB's RotationBallManager, the race's SEHPlayer),
	// with its state (bit 2: items with HitAwayInvincible swap in their head collider); the section is the road it is on.
	public Transform pRunner;
	public int pRunnerState;

	const string ROAD_PATH = "Prefabs/Road/";
	const string ITEM_PATH = "Prefabs/Item/";

	List<Transform> mRoads = new List<Transform>();
	List<float> mRoadStart = new List<float>();
	List<ItemBase> mItems = new List<ItemBase>();
	float mLength;
	bool mActionStart;

	public void Init(int levelId)
	{
		Release();
		CfgCollectorManager cfg = CfgCollectorManager.Instance;
		LevelIDData level;
		if (!cfg.pLevelEditor.TryGetValue(levelId.ToString(), out level))
		{
			Debug.LogError("No level " + levelId);
			return;
		}
		List<string> roads = new List<string> { level.RoadID };
		roads.AddRange(cfg.pRoadChainEditor[level.RoadID]);
		for (int i = 0; i < roads.Count; i++)
		{
			RoadIDData road = cfg.pRoadIDEditor[roads[i]];
			Transform roadTf = GameSpawnManager.Instance.SpawnRoad(road.Prefab, ROAD_PATH + road.Prefab);
			roadTf.position = new Vector3(0, 0, mLength);
			roadTf.rotation = Quaternion.identity;
			mRoads.Add(roadTf);
			mRoadStart.Add(mLength);
			mLength += road.Length;

			foreach (UnitInfoDetail unit in cfg.pUnitRoadEditor.Values)
			{
				if (unit.Road == roads[i])
				{
					Transform itemTf = GameSpawnManager.Instance.SpawnProp(unit.Prefab, ITEM_PATH + unit.Prefab);
					itemTf.position = roadTf.position + GameEditorData.StrToV3(unit.Pos);
					itemTf.rotation = Quaternion.identity;
					ItemBase item = itemTf.GetComponent<ItemBase>();
					item.type = unit.Type;
					item.BaseData = unit.BaseData;
					item.Init();
					mItems.Add(item);
				}
			}
		}
	}

	public void SetActionStart(bool flag)
	{
		mActionStart = flag;
	}

	public float GetLevelLength()
	{
		return mLength;
	}

	public void PropRecycle(GameObject go)
	{
		mItems.Remove(go.GetComponent<ItemBase>());
		GameSpawnManager.Instance.DespawnProp(go);
	}

	public void Release()
	{
		foreach (ItemBase item in mItems)
		{
			GameSpawnManager.Instance.DespawnProp(item.gameObject);
		}
		foreach (Transform road in mRoads)
		{
			GameSpawnManager.Instance.DespawnRoad(road);
		}
		mItems.Clear();
		mRoads.Clear();
		mRoadStart.Clear();
		mLength = 0;
		mActionStart = false;
	}

	void Update()
	{
		if (!mActionStart || pRunner == null)
		{
			return;
		}
		Vector3 pos = pRunner.position;
		int section = 0;
		while (section < mRoadStart.Count - 1 && pos.z >= mRoadStart[section + 1])
		{
			section++;
		}
		foreach (ItemBase item in mItems.ToArray())
		{
			item.UpdateSectionState(Time.deltaTime, pos, pRunnerState, section);
		}
	}
}
