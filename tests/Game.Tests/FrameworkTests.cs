/*
 * Checks the framework under the game. Config tables are dumped row by row through reflection.
 * GameSpawnManager is driven directly for each kind of spawn, and its private resource list is
 * read to show that a scene load empties it. Starting Main is checked for the registered systems
 * in order, the menu game state, the panels, the idle models and the music.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class FrameworkTests : TestBase
{
	/// <summary>
	/// Joins public properties as name=value with spaces, in the order reflection returns them; the
	/// expected strings below depend on that order.
	/// </summary>
	static string Row(object row)
	{
		return string.Join(" ", row.GetType().GetProperties().Select(p => p.Name + "=" + Value(p.GetValue(row))));
	}

	/// <summary>
	/// Formats each value for Row. A dictionary becomes key:value pairs joined by commas, for
	/// example "20004:100,20005:5", and any other non-string sequence is joined by commas. A string
	/// or single value is printed as it is, and null gives an empty text.
	/// </summary>
	static string Value(object value)
	{
		IDictionary dict = value as IDictionary;
		if (dict != null)
			return string.Join(",", dict.Keys.Cast<object>().Select(k => k + ":" + dict[k]));
		return value is string || !(value is IEnumerable) ? "" + value : string.Join(",", ((IEnumerable)value).Cast<object>());
	}

	[Fact]
	public void TablesHoldTheirRowsWithEveryProperty()
	{
		// The free-toy table holds exactly keys 1 and 2, in that order.
		Assert.Equal(new[] { 1, 2 }, ConfigDataT<CMFreeToyData>.dataMap.Keys);
		Assert.Equal("id=2 pArt=toy_2 pContent=Free role toy pTimeContent=Every week pPush=60", Row(ConfigDataT<CMFreeToyData>.dataMap[2]));
		Assert.Equal("reward=20004:100,20005:5 titleId=day_1 artId=art_day_1 showGetItem=20004,20005 searchID=101 des=Day 1 reward isShowTip=1 imgArt=img_day_1 imgDetail=detail_day_1",
			Row(ConfigDataT<DL7DaysData>.dataMap[1]));
		Assert.Equal("name=Coin gift baseMapId=gift_bg_2 costHintId=cost_2 artId=gift_art_2 propId=prop_2 giftTitleId=gift_title_2 searchID=202 getItem=20004:500 type=2 pImgRole=role_2",
			Row(ConfigDataT<DLGiftData>.dataMap[2]));
		Assert.Equal("getScore=10 basisTime=5 type=magnet name=Magnet giftid=1 shopid=11 tips=Pulls coins", Row(ConfigDataT<DLPropData>.dataMap[1]));
		Assert.Equal("id=2 pImgTitle=holiday_title_2 pImgInfo=holiday_tab_2 pHasTxtExtra=0 pHasTxtExtra2=1 pHasFillContent=0 pImgBtnSelect=holiday_btn_2",
			Row(ConfigDataT<HolidayData>.dataMap[2]));
		// Each of the other four tables holds exactly two rows.
		Assert.All(new IDictionary[] { ConfigDataT<DL7DaysData>.dataMap, ConfigDataT<DLGiftData>.dataMap, ConfigDataT<DLPropData>.dataMap, ConfigDataT<HolidayData>.dataMap },
			map => Assert.Equal(2, map.Count));
	}

	[Fact]
	public void GameSpawnManagerSpawnsDespawnsAndClears()
	{
		new GameObject("GameInterface").AddComponent<GameInterface>();
		GameSpawnManager spawn = GameSpawnManager.Instance;

		// A spawned prop is active and despawning deactivates it. A null path gives null, and an
		// effect spawned at a position sits there.
		Transform coin = spawn.SpawnProp("Coin", "Prefabs/Item/Coin");
		Assert.True(coin.gameObject.activeSelf);
		spawn.DespawnProp(coin);
		Assert.False(coin.gameObject.activeSelf);
		Assert.NotNull(spawn.SpawnRoad("Road", "Prefabs/Road/Road"));
		Assert.NotNull(spawn.SpawnPool1("Diamond", "Prefabs/Item/Diamond"));
		Assert.NotNull(spawn.SpawnUI("CMTipPanel", "Prefabs/UI/CMTipPanel"));
		Assert.NotNull(spawn.SpawnEffect("10004"));
		Assert.Equal(new Vector3(1, 2, 3), spawn.SpawnEffect_Pos("EScamera_1", new Vector3(1, 2, 3)).position);
		Assert.Null(spawn.SpawnProp("Prop2", null));
		// The audio object comes back with its AudioSource disabled and a clip named "Click".
		AudioSource audio = spawn.SpawnAudio("Click", "Click").GetComponent<AudioSource>();
		Assert.False(audio.enabled);
		Assert.Equal("Click", audio.clip.name);
		Assert.Equal(8, Host.Find("PoolsManager").GetComponents<SpawnPool>().Length);

		// The private resource list holds six entries at this point, and loading GameScreen
		// through GameSceneManager empties it.
		IList res = (IList)typeof(GameSpawnManager).GetField("mResList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(spawn);
		Assert.Equal(6, res.Count);
		ParamTable param = new ParamTable();
		param.SetString(GameState.SCENE_TAG, "GameScreen");
		GameSceneManager.Instance.LoadAsyncScene(param);
		Assert.Empty(res);
	}

	[Fact]
	public void PlayerStartsMainWithTheSystemsAndTheMenu()
	{
		PlayerHost player = Start("Main");

		// The private system list must hold exactly these four systems in this order.
		var systems = (List<SystemBase>)typeof(GameInterface).GetField("mSystems", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(GameInterface.Instance);
		Assert.Equal(new SystemBase[] { CfgCollectorManager.Instance, GameSpawnManager.Instance, DLGuideManager.Instance, MiscUIAnimationManager.Instance }, systems);
		Assert.NotNull(CfgCollectorManager.Instance.pLoadingTipsCfgReader);
		Assert.NotNull(Host.Find("PoolsManager"));
		Assert.IsType<GSMenu>(GameStateManager.Instance.pCurrentGS);
		Assert.True(On("Canvas/CMMainPanel") && On("Canvas/CMGuidePanel/Section/Main"));
		// The menu shows both the role model 4001 and the car model 14001.
		Assert.True(On("RenderTexCamera1/Idles/4001") && On("RenderTexCamera1/Idles/14001"));
		Assert.Contains("audio Background1", Run(player, "screen"));
	}
}
