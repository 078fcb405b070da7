using System.Collections.Generic;
using UnityEngine;

// The race's racers: the player (SEHPlayer) and an AI (SEHAIPlayer) for each other CMRoleInfoData role, at the road's start, with the camera rig that follows the player.
public class SEHCharacterManager : SingletonNoMono<SEHCharacterManager>
{
	const string PLAYER_PATH = "Prefabs/Race/SEHPlayer";
	const string AI_PATH = "Prefabs/Race/SEHAIPlayer";
	const string CAMERA_PATH = "Prefabs/Camera/SEHCameraManage";
	const int MAX_AI = 3;

	GameObject mPlayerPrefab;
	GameObject mAIPrefab;
	GameObject mCameraPrefab;
	List<GameObject> mObjs = new List<GameObject>();

	public SEHPlayer pPlayer { get; private set; }
	public List<SEHAIPlayer> pLstAIPlayer { get; private set; }

	public SEHCharacterManager()
	{
		pLstAIPlayer = new List<SEHAIPlayer>();
	}

	public void AdvanceResLoad()
	{
		mPlayerPrefab = Resources.Load<GameObject>(PLAYER_PATH);
		mAIPrefab = Resources.Load<GameObject>(AI_PATH);
		mCameraPrefab = Resources.Load<GameObject>(CAMERA_PATH);
	}

	public void Start()
	{
		Release();
		pPlayer = Create(mPlayerPrefab, Vector3.zero).GetComponent<SEHPlayer>();

		// AIs start on the lanes just ahead, each faster than the last (the second outruns the player's base speed), more so at a higher difficulty.
		int diff = MonoSingleton<ActivityOnlineCtl>.Instance.pLevelDiffculty;
		float[] lanes = SingletonNoMono<MainSceneDef>.Instance.pRoadPosID;
		foreach (int id in ConfigDataT<CMRoleInfoData>.dataMap.Keys)
		{
			int i = pLstAIPlayer.Count;
			if (id == RCPlayerData.Instance.pInGameModelName || i == MAX_AI)
			{
				continue;
			}
			SEHAIPlayer ai = Create(mAIPrefab, new Vector3(lanes[i % lanes.Length], 0, 2 * (i + 1))).GetComponent<SEHAIPlayer>();
			ai.name = ai.m_strPlayerName = id.ToString();
			ai.Speed = pPlayer.Speed * (0.9f + 0.15f * i + 0.02f * diff);
			pLstAIPlayer.Add(ai);
		}

		SmoothFollow follow = Create(mCameraPrefab, Vector3.zero).GetComponent<SmoothFollow>();
		follow.pTarget = pPlayer.transform;
		follow.SetMomentWantedHeight();
		SceneSectionManager.Instance.pRunner = pPlayer.transform;
	}

	public void Release()
	{
		foreach (GameObject go in mObjs)
		{
			if (go != null)
			{
				Object.Destroy(go);
			}
		}
		mObjs.Clear();
		pPlayer = null;
		// A new list: the race HUD keeps (and clears) the old one.
		pLstAIPlayer = new List<SEHAIPlayer>();
	}

	GameObject Create(GameObject prefab, Vector3 pos)
	{
		GameObject go = Object.Instantiate(prefab);
		go.transform.position = pos;
		mObjs.Add(go);
		return go;
	}
}
