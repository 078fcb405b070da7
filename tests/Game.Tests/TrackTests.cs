// The track: level building, items coming alive, waypoints and the editor data.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TrackTests : TestBase
{
	SceneSectionManager mTrack;
	Transform mRunner;

	/// <summary>
	/// Creates the GameInterface before reading SceneSectionManager.Instance, initialises the
	/// level, then attaches a fresh runner at the origin before SetActionStart(true). Every test
	/// calls it with level 0, so the positions and counts asserted below belong to that level.
	/// </summary>
	void Build(int levelId)
	{
		new GameObject("GameInterface").AddComponent<GameInterface>();
		mTrack = SceneSectionManager.Instance;
		mTrack.Init(levelId);
		mRunner = new GameObject("Runner").transform;
		mTrack.pRunner = mRunner;
		mTrack.SetActionStart(true);
	}

	/// <summary>
	/// Flattens the spawned transforms of every prefab pool inside the named pool; the result is
	/// empty once everything is despawned.
	/// </summary>
	static List<Transform> Spawned(string pool)
	{
		return PoolsManager.Instance.GetPoolByName(pool).prefabPools.Values.SelectMany(p => p.spawned).ToList();
	}

	/// <summary>
	/// Takes the first spawned Prop whose name starts with the given text. First throws when
	/// nothing matches.
	/// </summary>
	static T Item<T>(string name) where T : ItemBase
	{
		return Spawned("Prop").First(t => t.name.StartsWith(name)).GetComponent<T>();
	}

	/// <summary>
	/// Unity's == on Vector3 allows tiny float differences, so this is an approximate check whose
	/// failure message prints both vectors.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(expected == actual, expected + " != " + actual);
	}


	[Fact]
	public void LevelBuildsItsRoadsAndItemsAndReleasesThem()
	{
		Build(0);
		// Two roads, spawned at z 0 and 200, give the 400 length.
		Assert.Equal(400f, mTrack.GetLevelLength());
		Assert.Equal(new[] { 0f, 200f }, Spawned("Road").Select(t => t.position.z).OrderBy(z => z));
		Assert.Equal(46, Spawned("Prop").Count);
		Near(new Vector3(3, 1, 100), Item<ObstacleBase>("Obstacle").transform.position);
		Near(new Vector3(0, 1, 260), Item<PropBase>("SlowBox").transform.position);

		// Release despawns both pools and resets the length, so a later Build starts empty.
		mTrack.Release();
		Assert.Empty(Spawned("Road"));
		Assert.Empty(Spawned("Prop"));
		Assert.Equal(0f, mTrack.GetLevelLength());
	}

	[Fact]
	public void ItemsStartNearTheRunnerMoveAndAreRecycledOffTheRoad()
	{
		Build(0);
		CarBase car = Item<CarBase>("Car");
		// With the runner at the origin the car stays at z 180; it starts moving only after the
		// runner comes near.
		Frames(25);
		Assert.Equal(180f, car.transform.position.z);

		// At runner z 130 the car travels back by about 10 in 50 frames.
		mRunner.position = new Vector3(0, 0, 130);
		Frames(50);
		Assert.InRange(car.transform.position.z, 169.5f, 170.5f);

		// Pushing the car to x 50, off the road, deactivates it and removes it from the Prop count
		// (46 to 45).
		car.transform.position = new Vector3(50, 1, 170);
		Frames(5);
		Assert.False(car.gameObject.activeSelf);
		Assert.Equal(45, Spawned("Prop").Count);
	}

	[Fact]
	public void HitAwayInvincibleSwapsTheHeadColliderWithBitTwoOfTheState()
	{
		Build(0);
		PropBase fruit = Item<PropBase>("Fruit");
		Transform body = fruit.transform.GetChild(0), normal = body.Find("Collider"), head = body.Find("ColliderHead");
		Assert.False(head.gameObject.activeSelf);
		mRunner.position = new Vector3(0, 0, 140);
		// 4 is binary 100, so bit two is set and the head collider replaces the normal one. 3 is
		// binary 011, so bit two is clear and the colliders swap back.
		mTrack.pRunnerState = 4;
		Frames(5);
		Assert.True(head.gameObject.activeSelf);
		Assert.False(normal.gameObject.activeSelf);
		mTrack.pRunnerState = 3;
		Frames(5);
		Assert.False(head.gameObject.activeSelf);
		Assert.True(normal.gameObject.activeSelf);
	}

	[Fact]
	public void RecycleParentFollowsItsRulesAndAScheduledResetComesBack()
	{
		Build(0);
		CarBase car = Item<CarBase>("Car");
		// With TriggerMul set, RecycleParent leaves the car active.
		car.TriggerMul = true;
		car.RecycleParent();
		Assert.True(car.gameObject.activeSelf);

		car.TriggerMul = false;
		car.Init_Mode(true);
		mRunner.position = new Vector3(0, 0, 130);
		Frames(50);
		// A zero scale must be restored by the reset. The car stays hidden for at least 225 frames
		// and is back by 255, at scale one and at (-3, 1, 180).
		car.transform.localScale = Vector3.zero;
		car.RecycleParent();
		mRunner.position = Vector3.zero;
		Assert.False(car.gameObject.activeSelf);
		Frames(225);
		Assert.False(car.gameObject.activeSelf);
		Frames(30);
		Assert.True(car.gameObject.activeSelf);
		Assert.Equal(Vector3.one, car.transform.localScale);
		Near(new Vector3(-3, 1, 180), car.transform.position);

		Item<ObstacleBase>("Obstacle").RecycleParent();
		// Only the obstacle leaves the count; the reset car still counts.
		Assert.Equal(45, Spawned("Prop").Count);
	}

	[Fact]
	public void PointGroupGivesItsPathsInWorldSpace()
	{
		Build(0);
		PointGroupBase group = Item<PointGroupBase>("PointGroup");
		// Rotating the group 90° about y shows that the returned points are in world space, not
		// local space.
		group.transform.rotation = Quaternion.Euler(0, 90, 0);
		List<PointClass> paths = group.GetPointList_Group();
		Assert.Equal(2, paths.Count);
		Near(new Vector3(10, 0, 300), paths[0].ListV3[1]);
		Assert.Equal(new List<int> { 0, 1, 0 }, paths[0].ListAction);
		Assert.Equal(45f, paths[1].MarkDegree);

		// A position near path 1 selects it, while a distant one gets path 0.
		Assert.Equal(paths[1].ListV3, group.GetPointList_Class(new Vector3(5, 0, 303)));
		Assert.Equal(paths[0].ListV3, group.GetPointList_Class(new Vector3(500, 0, 0)));
		// A BaseData value that matches no group data makes the group return null.
		group.BaseData = "9";
		Assert.Null(group.GetPointList_Group());
	}

	[Fact]
	public void EditorDataIsLoadedWhenTheSystemsStart()
	{
		// Only the GameInterface is created, yet the editor tables are already filled.
		new GameObject("GameInterface").AddComponent<GameInterface>();
		CfgCollectorManager cfg = CfgCollectorManager.Instance;
		Assert.Equal("1", cfg.pLevelEditor["20"].RoadID);
		Assert.Equal(200f, cfg.pRoadIDEditor["2"].Length);
		Assert.Equal(new List<string> { "2" }, cfg.pRoadChainEditor["1"]);
		Assert.Empty(cfg.pRoadChainEditor["2"]);
		Assert.Equal(PropType.Obstacle, cfg.pUnitRoadEditor["4"].Type);
		Assert.Equal("1", cfg.pWayPointIDGroupEditor["1"].Data[0].MarkPath);
		Assert.Same(ConfigDataT<MonsterParData>.dataMap, cfg.pMonsterParDataEditor);

		List<Vector3> points = cfg.pRotationIDListEditor[20];
		List<Quaternion> rots = cfg.pRotationIDQuaListEditor[20];
		Assert.Equal(points.Count, rots.Count);
		Assert.Equal(new Vector3(3, 1, 5), points[1]);
		Near(Vector3.forward, rots[0] * Vector3.forward);
		Near(Vector3.up, rots[0] * Vector3.up);
		// rots[0] leaves both axes unchanged, while rots[18] turns up into right, a 90° roll.
		Assert.True(Vector3.Distance(Vector3.right, rots[18] * Vector3.up) < 0.01f);

		// Sky map data stays null until InitSkyMapData runs. A second call keeps the same first
		// entry and still leaves four entries.
		Assert.Null(cfg.pSkyMapData);
		cfg.InitSkyMapData();
		Object desert = cfg.pSkyMapData[0];
		cfg.InitSkyMapData();
		Assert.Equal(4, cfg.pSkyMapData.Count);
		Assert.Same(desert, cfg.pSkyMapData[0]);
	}
}
