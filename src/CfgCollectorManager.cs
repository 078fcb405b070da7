/*
 * Loads the editor JSON tables and config readers once, when the system starts, and hands them out
 * through properties. OnSystemInit first calls CreateCfg, which fills the dictionary fields and
 * puts twelve readers into mCfgList. It then calls LoadCfg, which runs each reader's load in the
 * order the readers were added. OnSystemDestroy destroys each listed reader and empties the list.
 * The properties return the stored dictionaries and readers themselves, so every caller shares,
 * and can change, the same objects. Sky box assets are loaded separately, and only when
 * InitSkyMapData is called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CfgCollectorManager : SystemBase {

	
	/// <summary>
	/// Each reader property stays null until CreateCfg runs during OnSystemInit. After ClearCfg it
	/// still returns the destroyed reader, because ClearCfg empties only mCfgList and not these
	/// fields.
	/// </summary>
	public RoadCfgReader pRoadCfgReader{get{return mRoadCfgReader;}}
	public ItemCfgReader pItemCfgReader{get{return mItemCfgReader;}}
	public MaterialCfgReader pMaterialCfgReader{get{return mMaterialCfgReader;}}
	public EnvironmentBackgroundCfgReader pEnvironmentBackgroundCfgReader{get{return mEnvironmentBackgroundCfgReader;}}
	public SceneryCfgReader pSceneryCfgReader{get{return mSceneryCfgReader;}}
	public BossLogicTauntCfgReader pBossLogicTauntCfgReader{get{return mBossLogicTauntCfgReader;}}
	public BossLogicStandCfgReader pBossLogicStandCfgReader{get{return mBossLogicStandCfgReader;}}
	public BossLogicAttackCfgReader pBossLogicAttackCfgReader{get{return mBossLogicAttackCfgReader;}}
	public BossLogicDeadCfgReader pBossLogicDeadCfgReader{get{return mBossLogicDeadCfgReader;}}
	public BossLogicEnterCfgReader pBossLogicEnterCfgReader{get{return mBossLogicEnterCfgReader;}}
	public OnlineCtlCfgReader pOnlineCtlCfgReader{get{return mOnlineCtlCfgReader;}}
	public LoadingTipsCfgReader pLoadingTipsCfgReader{get{return mLoadingTipsCfgReader;}}
	
	/// <summary>
	/// Null until InitSkyMapData has been called. After that it maps keys 0 to 3 to the assets
	/// loaded from the matching SkyMapDataName entries.
	/// </summary>
	public Dictionary<int, UnityEngine.Object> pSkyMapData{get{return SkyMapData;}}
	public Dictionary<string, LevelIDData> pLevelEditor{get{return LevelEditor;}}
	public Dictionary<string, RoadIDData> pRoadIDEditor{get{return RoadIDEditor;}}
	public Dictionary<string, RoadIDData> pRoadIDAssistEditor{get{return RoadIDAssistEditor;}}
	public Dictionary<string, List<string>> pRoadChainEditor{get{return RoadChainEditor;}}
	public Dictionary<string, List<string>> pRoadChainAssistEditor{get{return RoadChainAssistEditor;}}
	public Dictionary<string, UnitInfoDetail> pUnitRoadEditor{get{return UnitRoadEditor;}}
	public Dictionary<string, UnitInfoDetail> pUnitRoadAssistEditor{get{return UnitRoadAssistEditor;}}
	public Dictionary<string, UnitPathData> pUnitPathEditor{get{return UnitPathEditor;}}
	public Dictionary<string, TaskIDData> pTaskIDEditor{get{return TaskIDEditor;}}
	public Dictionary<string, UnitInfoDetail> pMainUnitRoadEditor{get{return MainUnitRoadEditor;}}
	public Dictionary<string, WayPointIDData> pWayPointIDEditor{get{return WayPointIDEditor;}}
	public Dictionary<string, WayPointIDGroupData> pWayPointIDGroupEditor{get{return WayPointIDGroupEditor;}}
	public Dictionary<int, MonsterParData> pMonsterParDataEditor{get{return MonsterParDataEditor;}}
	public Dictionary<int, MonsterOptData> pMonsterOptDataEditor{get{return MonsterOptDataEditor;}}
	public Dictionary<int, VarSpeedData> pVarSpeedDataEditor{get{return VarSpeedDataEditor;}}
	public Dictionary<int, PropScriptData> pPropScriptDataEditor{get{return PropScriptDataEditor;}}
	public Dictionary<int, ShaderDeformGroup> pShaderDeformGroupEditor{get{return ShaderDeformGroupEditor;}}
	public Dictionary<int, ShaderDeformData> pShaderDeformDataEditor{get{return ShaderDeformDataEditor;}}
	public Dictionary<int, SkyDeformGroup> pSkyDeformGroupEditor{get{return SkyDeformGroupEditor;}}
	public Dictionary<int, SkyDeformData> pSkyDeformDataEditor{get{return SkyDeformDataEditor;}}
	public Dictionary<int, MaterialData> pMaterialDataEditor{get{return MaterialDataEditor;}}
	public Dictionary<string, RotationIDData> pRotationIDDataEditor{get{return RotationIDDataEditor;}}
	public Dictionary<int, List<Vector3>> pRotationIDListEditor{get{return RotationIDListEditor;}}
	public Dictionary<int, List<Quaternion>> pRotationIDQuaListEditor{get{return RotationIDQuaListEditor;}}

	RoadCfgReader mRoadCfgReader;
	ItemCfgReader mItemCfgReader;
	MaterialCfgReader mMaterialCfgReader;
	EnvironmentBackgroundCfgReader mEnvironmentBackgroundCfgReader;
	SceneryCfgReader mSceneryCfgReader;
	BossLogicTauntCfgReader mBossLogicTauntCfgReader;
	BossLogicStandCfgReader mBossLogicStandCfgReader;
	BossLogicAttackCfgReader mBossLogicAttackCfgReader;
	BossLogicDeadCfgReader mBossLogicDeadCfgReader;
	BossLogicEnterCfgReader mBossLogicEnterCfgReader;
	OnlineCtlCfgReader mOnlineCtlCfgReader;
	LoadingTipsCfgReader mLoadingTipsCfgReader;


	Dictionary<int, UnityEngine.Object> SkyMapData;
	/// <summary>
	/// Resources paths for the sky boxes. An entry's array position becomes its SkyMapData key, so
	/// reordering the entries changes which asset each key returns.
	/// </summary>
	string[] SkyMapDataName = new string[4]{"SkyBox/SkyBoxDesert", "SkyBox/SkyBoxForest", "SkyBox/SkyBoxIce", "SkyBox/SkyBoxRain"};

	/// <summary>
	/// CreateCfg replaces these empty dictionaries wholesale. A reference taken before OnSystemInit
	/// keeps pointing at the discarded empty instance, not at the loaded data.
	/// </summary>
	Dictionary<string, LevelIDData> LevelEditor = new Dictionary<string, LevelIDData>();
	Dictionary<string, RoadIDData> RoadIDEditor = new Dictionary<string, RoadIDData>();
	Dictionary<string, RoadIDData> RoadIDAssistEditor = new Dictionary<string, RoadIDData>();
	Dictionary<string, List<string>> RoadChainEditor = new Dictionary<string, List<string>>();
	Dictionary<string, List<string>> RoadChainAssistEditor = new Dictionary<string, List<string>>();
	Dictionary<string, UnitInfoDetail> UnitRoadEditor = new Dictionary<string, UnitInfoDetail>();
	Dictionary<string, UnitInfoDetail> UnitRoadAssistEditor = new Dictionary<string, UnitInfoDetail>();
	Dictionary<string, UnitPathData> UnitPathEditor = new Dictionary<string, UnitPathData>();
	Dictionary<string, TaskIDData> TaskIDEditor = new Dictionary<string, TaskIDData>();
	Dictionary<string, UnitInfoDetail> MainUnitRoadEditor = new Dictionary<string, UnitInfoDetail>();
	Dictionary<string, WayPointIDData> WayPointIDEditor = new Dictionary<string, WayPointIDData>();
	Dictionary<string, WayPointIDGroupData> WayPointIDGroupEditor = new Dictionary<string, WayPointIDGroupData>();
	Dictionary<int, MonsterParData> MonsterParDataEditor = new Dictionary<int, MonsterParData>();
	Dictionary<int, MonsterOptData> MonsterOptDataEditor = new Dictionary<int, MonsterOptData>();
	Dictionary<int, VarSpeedData> VarSpeedDataEditor = new Dictionary<int, VarSpeedData>();
	Dictionary<int, PropScriptData> PropScriptDataEditor = new Dictionary<int, PropScriptData>();
	Dictionary<int, ShaderDeformGroup> ShaderDeformGroupEditor = new Dictionary<int, ShaderDeformGroup>();
	Dictionary<int, ShaderDeformData> ShaderDeformDataEditor = new Dictionary<int, ShaderDeformData>();
	Dictionary<int, SkyDeformGroup> SkyDeformGroupEditor = new Dictionary<int, SkyDeformGroup>();
	Dictionary<int, SkyDeformData> SkyDeformDataEditor = new Dictionary<int, SkyDeformData>();
	Dictionary<int, MaterialData> MaterialDataEditor = new Dictionary<int, MaterialData>();
	Dictionary<string, RotationIDData> RotationIDDataEditor = new Dictionary<string, RotationIDData>();
	Dictionary<int, List<Vector3>> RotationIDListEditor = new Dictionary<int, List<Vector3>>();
	Dictionary<int, List<Quaternion>> RotationIDQuaListEditor = new Dictionary<int, List<Quaternion>>();

	/// <summary>
	/// Static lock so that concurrent first calls to Instance create only one manager.
	/// </summary>
	private static System.Object mLock = new System.Object();
	private static CfgCollectorManager mInstance = null;
	/// <summary>
	/// Created on first access, and every later call returns the same object. The constructor is
	/// also public, so an instance built with new is a separate manager from this one.
	/// </summary>
	public static CfgCollectorManager Instance
	{
		get
		{
			lock(mLock)
			{
				if(mInstance == null)
				{
					mInstance = new CfgCollectorManager();
				}
				
				return mInstance;
			}
		}
	}
		
	/// <summary>
	/// Readers in the order they were added; LoadCfg and ClearCfg both walk the list front to back.
	/// </summary>
	List<CfgCollector> mCfgList;
	
	public CfgCollectorManager()
	{
		mCfgList = new List<CfgCollector>();
	}
		
	/// <summary>
	/// CreateCfg must run first because it both loads the tables and fills mCfgList. LoadCfg only
	/// iterates that list, so swapping the two calls would load no reader.
	/// </summary>
	protected override void OnSystemInit ()
	{
		base.OnSystemInit ();
		
		CreateCfg();
		
		LoadCfg();
	}
	
	/// <summary>
	/// Destroys the readers after the base teardown; the dictionary fields are left as they are.
	/// </summary>
	protected override void OnSystemDestroy ()
	{
		base.OnSystemDestroy ();
		
		ClearCfg();
	}
	
	/// <summary>
	/// Order matters where one table is built from another. The road chains come from the road ID
	/// tables already loaded, main and assist separately. Both rotation lists are computed from
	/// RotationIDDataEditor. Each source must therefore load before the line that reads it.
	/// </summary>
	void CreateCfg()
	{
		LevelEditor = GameEditorData.LoadJson_LevelID();
		
		


		//道路信息
		RoadIDEditor = GameEditorData.LoadJson_RoadID("Data/Json/RoadID");
		RoadIDAssistEditor = GameEditorData.LoadJson_RoadID("Data/Json/RoadID_Assist");

		//道路间的连接关系
		RoadChainEditor = GameEditorData.LoadJson_RoadChain(RoadIDEditor);
		RoadChainAssistEditor = GameEditorData.LoadJson_RoadChain(RoadIDAssistEditor);

		//单位和道路关联
		UnitRoadEditor = GameEditorData.LoadJson_UnitRoad("Data/Json/UnitRoad");
		UnitRoadAssistEditor = GameEditorData.LoadJson_UnitRoad("Data/Json/UnitRoad_Assist");

		//路径数据
		UnitPathEditor = GameEditorData.LoadJson_UnitPath();

		//TaskID转换成道路ID
		TaskIDEditor = GameEditorData.LoadJson_TaskID();

		//MainRoad
		MainUnitRoadEditor = GameEditorData.LoadJson_UnitRoad("Data/Json/MainRoad");

		//PathPoint 信息
		WayPointIDEditor = GameEditorData.LoadJson_WayPointID();

		//PathPoint Group
		WayPointIDGroupEditor = GameEditorData.LoadJson_WayPointIDGroup();

		// Each field takes the value its ConfigDataT dataMap holds at this moment. If a dataMap is
		// reassigned later, these fields and their properties keep the earlier value.
		MonsterParDataEditor = ConfigDataT<MonsterParData>.dataMap;
		MonsterOptDataEditor = ConfigDataT<MonsterOptData>.dataMap;
		VarSpeedDataEditor = ConfigDataT<VarSpeedData>.dataMap;
		PropScriptDataEditor = ConfigDataT<PropScriptData>.dataMap;
		ShaderDeformGroupEditor = ConfigDataT<ShaderDeformGroup>.dataMap;
		ShaderDeformDataEditor = ConfigDataT<ShaderDeformData>.dataMap;
		SkyDeformGroupEditor = ConfigDataT<SkyDeformGroup>.dataMap;
		SkyDeformDataEditor = ConfigDataT<SkyDeformData>.dataMap;
		MaterialDataEditor = ConfigDataT<MaterialData>.dataMap;

		RotationIDDataEditor = GameEditorData.LoadJson_RotationID();
		RotationIDListEditor = GameEditorData.LoadJson_RotationIDV3(RotationIDDataEditor);
		RotationIDQuaListEditor = GameEditorData.LoadJson_RotationIDNormalV3(RotationIDDataEditor);

		// The config readers, loaded by LoadCfg and destroyed by ClearCfg.
		AddCfg(mRoadCfgReader = new RoadCfgReader());
		// Each assignment stores the reader in its typed field and passes the same object to
		// AddCfg, so the property and mCfgList refer to one instance.
		AddCfg(mItemCfgReader = new ItemCfgReader());
		AddCfg(mMaterialCfgReader = new MaterialCfgReader());
		AddCfg(mEnvironmentBackgroundCfgReader = new EnvironmentBackgroundCfgReader());
		AddCfg(mSceneryCfgReader = new SceneryCfgReader());
		AddCfg(mBossLogicTauntCfgReader = new BossLogicTauntCfgReader());
		AddCfg(mBossLogicStandCfgReader = new BossLogicStandCfgReader());
		AddCfg(mBossLogicAttackCfgReader = new BossLogicAttackCfgReader());
		AddCfg(mBossLogicDeadCfgReader = new BossLogicDeadCfgReader());
		AddCfg(mBossLogicEnterCfgReader = new BossLogicEnterCfgReader());
		AddCfg(mOnlineCtlCfgReader = new OnlineCtlCfgReader());
		AddCfg(mLoadingTipsCfgReader = new LoadingTipsCfgReader());
	}

	/// <summary>
	/// Keys are the array indexes; for example, SkyBoxIce is key 2. Resources.Load returns null for
	/// a missing path, and that null is stored under its key rather than skipped. Repeat calls do
	/// nothing because of the null check.
	/// </summary>
	public void InitSkyMapData()
	{
		if(SkyMapData == null)
		{
			SkyMapData = new Dictionary<int, UnityEngine.Object>();
			
			for(int i = 0; i < SkyMapDataName.Length; i++)
			{
				SkyMapData.Add(i, Resources.Load(SkyMapDataName[i]));	
			}
		}
	}
		
	/// <summary>
	/// Calls each reader's public LoadCfg, which forwards to that reader's InternalLoadCfg
	/// override.
	/// </summary>
	void LoadCfg()
	{
		for(int i = 0; i < mCfgList.Count; ++i)
		{
			mCfgList[i].LoadCfg();
		}
	}
	
	/// <summary>
	/// The list is cleared after the loop, so a second ClearCfg finds nothing to destroy and a
	/// later LoadCfg finds no readers.
	/// </summary>
	void ClearCfg()
	{
		for(int i = 0; i < mCfgList.Count; ++i)
		{
			mCfgList[i].Destroy();
		}
		mCfgList.Clear();
	}
	
	/// <summary>
	/// Null readers are skipped, so mCfgList never holds null and the loops over it need no null
	/// check.
	/// </summary>
	void AddCfg(CfgCollector cfg)
	{
		if(cfg != null)
		{
			mCfgList.Add(cfg);
		}
	}
}
