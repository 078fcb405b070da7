/*
 * Drives the menu panels of the car game through a scripted player and checks the results by path.
 * Each UI test starts the "Main" scene and sends text commands such as open, click, wait, down,
 * up, axis, key and type. It then asserts on which objects are on, the text they show, the live
 * RCPlayerData instance and what Saved<RCPlayerData>() returns. The last four tests skip the
 * player and call RCPlayerData directly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CarMenuTests : TestBase
{
	/// <summary>
	/// Gives the tip text only while the tip panel is on, and null otherwise, so a check for a
	/// message also proves the tip is showing.
	/// </summary>
	static string Tip() { return On("Canvas/CMTipPanel") ? Text("Canvas/CMTipPanel/Text") : null; }

	[Fact]
	public void GarageBrowsesBuysUpgradesAndSwitchesTheRole()
	{
		const string P = "Canvas/CMCarPanel/", INFO = P + "CMUICarInfo/";
		PlayerHost player = Start("Main");
		RCPlayerData pd = RCPlayerData.Instance;
		Run(player, "open CMCarPanel");
		// The markers under the points follow the browse index. One BtnLeft lights point 5 rather
		// than point 1. Two BtnRight clicks here and one more later reach point 2, so browsing
		// wraps around the row.
		Transform points = Host.Find(P + "Content/Points").transform;

		Run(player, "click " + P + "Content/BtnLeft");
		Assert.True(points.GetChild(5).GetChild(0).gameObject.activeSelf);
		Assert.False(points.GetChild(1).GetChild(0).gameObject.activeSelf);
		Run(player, "click " + P + "Content/BtnRight");
		Run(player, "click " + P + "Content/BtnRight");
		// 14002 is the car shown after the two BtnRight clicks; its local rotation is sampled
		// before and after each short wait.
		Transform car = Host.Find("RenderTexCamera2/Idles/14002").transform;
		Quaternion turned = car.localRotation;
		// With nothing pressed, the car is expected to turn by itself.
		Run(player, "wait 0.1");
		Assert.NotEqual(turned, car.localRotation);
		// Holding BtnTurn down stops the turning until the Mouse X axis moves.
		Run(player, "down " + P + "Content/BtnTurn");
		turned = car.localRotation;
		Run(player, "wait 0.1");
		Assert.Equal(turned, car.localRotation);
		Run(player, "axis Mouse X 1");
		Run(player, "wait 0.1");
		Assert.NotEqual(turned, car.localRotation);
		Run(player, "axis Mouse X 0");
		// Releasing BtnTurn brings back the turning on its own.
		Run(player, "up " + P + "Content/BtnTurn");
		turned = car.localRotation;
		Run(player, "wait 0.1");
		Assert.NotEqual(turned, car.localRotation);

		// Buying 14002 takes 5000 of prop 20004, counted from GlobalInitValue.pBTMoney, and makes
		// it the saved in-game car.
		Run(player, "click " + INFO + "BtnBuy");
		Assert.Equal(GlobalInitValue.pBTMoney - 5000, pd.GetPropNum(20004));
		Assert.Equal(14002, Saved<RCPlayerData>().pInGameCarName);
		// The first speed upgrade costs 200 more: 5000 + 200 gives the 5200 total checked below.
		// It also raises pCurSpeedLvl from 0 to 1 and shows the upgrade effect.
		Run(player, "click " + INFO + "BG/CarInfo/item0/BtnUp");
		Assert.Equal(1, Saved<RCPlayerData>().pCars.Find(c => c.pId == 14002).pCurSpeedLvl);
		Assert.Equal(GlobalInitValue.pBTMoney - 5200, pd.GetPropNum(20004));
		Assert.True(On(INFO + "BG/CarInfo/item0/Effect"));
		// The effect stays on after browsing to the next entry and is off after 1.1 seconds.
		Run(player, "click " + P + "Content/BtnRight");
		Assert.True(points.GetChild(2).GetChild(0).gameObject.activeSelf);
		Run(player, "wait 1.1");
		Assert.False(On(INFO + "BG/CarInfo/item0/Effect"));

		// This entry costs more diamonds than are left, so the diamond-shortage tip appears.
		Run(player, "click " + P + "Content/BtnRight");
		Run(player, "click " + INFO + "BtnBuy");
		Assert.Equal("钻石不足，请前往商店购买", Tip());
		// This entry can't be bought here at all and gives only the go-to-shop tip.
		Run(player, "click " + P + "Content/BtnRight");
		Run(player, "click " + INFO + "BtnBuy");
		Assert.Equal("请前往商店购买", Tip());
		// This entry is a role (model 4101), bought for 100 of prop 20005 counted from
		// GlobalInitValue.pCoin, so the row mixes roles and cars.
		Run(player, "click " + P + "Content/BtnRight");
		Run(player, "click " + INFO + "BtnBuy");
		Assert.Equal(4101, pd.pInGameModelName);
		Assert.Equal(GlobalInitValue.pCoin - 100, pd.GetPropNum(20005));
		// Three steps back lands on car 14101. It becomes the in-game car, but the tip says the
		// current role can't use it, and the saved model stays 4101.
		Run(player, "click " + P + "Content/BtnLeft");
		Run(player, "click " + P + "Content/BtnLeft");
		Run(player, "click " + P + "Content/BtnLeft");
		Run(player, "click " + INFO + "BtnBuy");
		Assert.Equal(14101, pd.pInGameCarName);
		Assert.StartsWith("当前角色不能使用座驾", Tip());
		Assert.Equal(4101, Saved<RCPlayerData>().pInGameModelName);
		// Here head item2 is accepted and saved as "ph_tx_03"; in the board test below, item1 is
		// refused.
		Run(player, "open CMRankEditorPanel");
		Run(player, "click Canvas/CMRankEditorPanel/Content/ScrollView/Viewport/Content/item2/BtnSelect");
		Run(player, "type Canvas/CMRankEditorPanel/InputName 小明");
		Run(player, "click Canvas/CMRankEditorPanel/BtnSure");
		Assert.Equal("ph_tx_03", Saved<RCPlayerData>().pRankHead);
	}

	[Fact]
	public void BoostPanelBuysUsesShowsDetailAndCloses()
	{
		const string P = "Canvas/CMGameBuyPanel/Content/", ROW = P + "ScrollView/Viewport/Content/Item";
		PlayerHost player = Start("Main");
		RCPlayerData pd = RCPlayerData.Instance;
		Run(player, "open CMGameBuyPanel");

		// Row 1 starts with none of prop 30002 and a price of 500. One purchase raises the count
		// to 1 and shows BtnUse.
		Assert.Equal("0", Text(ROW + "1/Num/Text"));
		Assert.Equal("500", Text(ROW + "1/BtnBuy/TxtCost"));
		Run(player, "click " + ROW + "1/BtnBuy");
		Assert.Equal(1, pd.GetPropNum(30002));
		Assert.Equal("1", Text(ROW + "1/Num/Text"));
		Assert.True(On(ROW + "1/BtnUse"));
		// Row 0 gives nothing while the channel reports no payment.
		Run(player, "click " + ROW + "0/BtnBuy");
		Assert.Equal(0, pd.GetPropNum(30001));
		// TestPaid makes the channel report a payment for the next buy; it is set back right away
		// so later steps see unpaid purchases again.
		Sdk.Channel.TestPaid = true;
		Run(player, "click " + ROW + "0/BtnBuy");
		Sdk.Channel.TestPaid = false;
		Assert.Equal(1, Saved<RCPlayerData>().GetPropNum(30001));
		Assert.Equal("1", Text(ROW + "0/Num/Text"));
		// Opening row 2's detail leaves row 1's detail off.
		Run(player, "click " + ROW + "2/BtnDetail");
		Assert.True(On(ROW + "2/Detail"));
		Assert.False(On(ROW + "1/Detail"));
		// Using the row 1 item spends the one prop 30002, marks the row as had and turns on the
		// temporary double-coin flag.
		Run(player, "click " + ROW + "1/BtnUse");
		Assert.True(On(ROW + "1/ImgHad"));
		Assert.Equal(0, pd.GetPropNum(30002));
		Assert.True(MonoSingleton<ActivityOnlineCtl>.Instance.pTempDoubleCoin);
		// BtnStart closes the whole panel.
		Run(player, "click " + P + "BtnStart");
		Assert.False(On("Canvas/CMGameBuyPanel"));
	}

	[Fact]
	public void LevelPanelPlaysTheGainLocksAndStarts()
	{
		const string P = "Canvas/CMLevelPanel/", CARD = P + "LevelInfo/ScrollView/Viewport/Content/Item";
		const string TIER = P + "CMUILevelInfo/CMUISelectInfo/ScrollView/Viewport/Content/";
		PlayerHost player = Start("Main");
		RCPlayerData pd = RCPlayerData.Instance;
		// "1|20" makes mode 1 read back as rank 2 with 10 exp. That is the same 10-exp first step
		// that the exp test below uses: 20 - 10 = 10.
		pd.pIsFinishGuide = true;
		pd.pRecordUniqueDegree = "1|20";
		Run(player, "open CMLevelPanel");

		// The difficulty effect flag is on when the panel opens and off after a 5-second wait.
		Assert.True(MonoSingleton<ActivityOnlineCtl>.Instance.pIsDifDegreeEft);
		Assert.Equal(2, pd.GetUniqueLevelRank(1));
		Assert.Equal(10, pd.GetUniqueLevelExp(1));
		Run(player, "wait 5");
		Assert.False(MonoSingleton<ActivityOnlineCtl>.Instance.pIsDifDegreeEft);
		// At rank 2, tier 1 has no mask and tier 2 is still masked.
		Assert.False(On(TIER + "1/Item1/Mask"));
		Assert.True(On(TIER + "2/Item2/Mask"));
		Assert.Equal("2", Text(CARD + "0/Content/ObjUnLock/ObjSelect/TxtLvl"));

		// Card 1 is locked; its tip names the top-three finish in the champion race that unlocks
		// the fruit race.
		Run(player, "click " + CARD + "1/BtnTip");
		Assert.Equal("赢得冠军争夺赛前三名一次解锁水果争夺赛", Tip());
		// Key C brings up the otherwise hidden Btn99.
		Run(player, "key C");
		Assert.True(On(P + "Btn99"));
		// The test relies on this call leaving too little of prop 20006 (stamina) for a start, so
		// the first start shows the shortage tip.
		pd.IsPropEnough(20006, GlobalInitValue.pPhy);
		Run(player, "click " + P + "CMUILevelInfo/CMUISelectInfo/BtnStartNormal");
		Assert.Equal("体力不足，请前往商店购买", Tip());
		pd.AddAll(20006, 1);
		// With one stamina added, starting spends it down to 0. It saves level 1, sets difficulty
		// 1 and switches the game state to GSDCar.
		Run(player, "click " + P + "CMUILevelInfo/CMUISelectInfo/BtnStartNormal");
		Assert.Equal(0, pd.GetPropNum(20006));
		Assert.Equal(1, Saved<RCPlayerData>().pCurUniqueLevelID);
		Assert.Equal(1, MonoSingleton<ActivityOnlineCtl>.Instance.pLevelDiffculty);
		Assert.IsType<GSDCar>(GameStateManager.Instance.pCurrentGS);
	}

	[Fact]
	public void BoardAndEditorShowRowsCheckHeadsAndNamesAndSave()
	{
		const string BOARD = "Canvas/CMLevelPanel/CMUILevelInfo/CMUIRank/Rank/Board/", ROW = BOARD + "ScrollView/Viewport/Content/item";
		const string E = "Canvas/CMRankEditorPanel/";
		PlayerHost player = Start("Main");
		RCPlayerData pd = RCPlayerData.Instance;
		// Mode 3 is unlocked so that card 2 can be selected. 50000 is the best distance that the
		// board is expected to rank.
		pd.pLevelUnLock.Add(3);
		pd.pBestEndlessDis = 50000;
		Run(player, "open CMLevelPanel");
		Run(player, "click Canvas/CMLevelPanel/LevelInfo/ScrollView/Viewport/Content/Item2/Content/ObjUnLock/BtnSelect");

		// The board fills 20 rows, item0 to item19. The top rows show ImgNO instead of the number
		// text, while row 3 shows "4". The player sits in row 14 with place 15.
		Assert.True(On(ROW + "19"));
		Assert.True(On(ROW + "0/ImgNO"));
		Assert.False(On(ROW + "0/TxtNO"));
		Assert.Equal("4", Text(ROW + "3/TxtNO"));
		Assert.Equal("50000", Text(ROW + "14/Text"));
		Assert.Equal("15", Text(BOARD + "CMUIRankInfo/Rank"));
		// The name editor opens by itself without its close content, and the head is still the
		// default "ph_tx_01".
		Assert.True(On("Canvas/CMRankEditorPanel"));
		Assert.False(On(E + "Content/CloseContent"));
		Assert.Equal("ph_tx_01", Saved<RCPlayerData>().pRankHead);

		// Head item1 is refused with the buy-this-role-first tip.
		Run(player, "click " + E + "Content/ScrollView/Viewport/Content/item1/BtnSelect");
		Assert.Equal("请先购买该角色", Tip());
		// A name with a sensitive word is refused with a tip, and the editor stays open.
		Run(player, "type " + E + "InputName 我是管理员");
		Run(player, "click " + E + "BtnSure");
		Assert.Equal("包含敏感词汇，请重新输入", Tip());
		// An accepted name closes the editor, is saved, and replaces the player's name in board
		// row 14.
		Run(player, "type " + E + "InputName 小明");
		Run(player, "click " + E + "BtnSure");
		Assert.False(On("Canvas/CMRankEditorPanel"));
		Assert.Equal("小明", Saved<RCPlayerData>().pRankName);
		Assert.Equal("小明", Text(ROW + "14/Name"));
	}

	[Fact]
	public void SettingsToggleAndSaveMusicAndSoundAndShowAbout()
	{
		const string P = "Canvas/CMSettingPanel/Content/";
		PlayerHost player = Start("Main");
		Run(player, "open CMSettingPanel");

		// The menu music, Background1, is playing when the settings open.
		Assert.Contains("audio Background1", Run(player, "screen"));
		Assert.True(On(P + "Paper/Music/BtnMusic/On"));
		// Both toggles go off; the screen then shows the Off marker for music and no On marker for
		// sound.
		Run(player, "click " + P + "Paper/Music/BtnMusic");
		Run(player, "click " + P + "Paper/Sound/BtnSound");
		Assert.True(On(P + "Paper/Music/BtnMusic/Off"));
		Assert.False(On(P + "Paper/Sound/BtnSound/On"));
		// A music request made while music is off is expected to play nothing, yet it is
		// remembered.
		SEHAudioManager.Instance.PlayAudio("Background4", true, true, AudioType.BgMusic);
		Assert.DoesNotContain("audio Background", Run(player, "screen"));
		Assert.False(Saved<RCPlayerData>().pIsMusic || Saved<RCPlayerData>().pIsSound);
		// Turning music back on plays the last request, Background4, and not the earlier
		// Background1.
		Run(player, "click " + P + "Paper/Music/BtnMusic");
		string screen = Run(player, "screen");
		Assert.Contains("audio Background4", screen);
		Assert.DoesNotContain("audio Background1", screen);
		Run(player, "click " + P + "BtnAbout");
		// The about text is the two SystemCaller texts joined by a newline.
		Assert.Equal(SystemCaller.Instance.AboutInfo() + "\n" + SystemCaller.Instance.StateMent_Function(), Text("Canvas/CMSettingPanel/CMUIAbout/Content/Paper/Text"));
	}

	[Fact]
	public void ShopBuysWithCoinsMarksLimitedEntriesAndLeavesUnpaidOnes()
	{
		const string ROW = "Canvas/CMShopPanel/Content/ScrollView/Viewport/Content/Item";
		PlayerHost player = Start("Main");
		RCPlayerData pd = RCPlayerData.Instance;
		Run(player, "open CMShopPanel");

		// Item 3 shows a price of 2000. Item 4 shows a 29-yuan information fee instead, which
		// marks it as a paid entry.
		Assert.Equal("2000", Text(ROW + "3/Cost/Text"));
		Assert.Equal("信息费:29元", Text(ROW + "4/Hint"));
		Assert.False(On(ROW + "3/Had"));
		// Buying item 3 marks it had, hides its button and adds 50 diamonds (prop 20005), both
		// saved and shown in the cost bar.
		Run(player, "click " + ROW + "3/BtnBuy");
		Assert.True(On(ROW + "3/Had"));
		Assert.False(On(ROW + "3/BtnBuy"));
		Assert.Equal(GlobalInitValue.pCoin + 50, Saved<RCPlayerData>().GetPropNum(20005));
		Assert.Equal((GlobalInitValue.pCoin + 50).ToString(), Text("Canvas/CMShopPanel/UICostInfo/Diamond/Text"));
		// With no payment reported, the paid entry adds nothing.
		Run(player, "click " + ROW + "4/BtnBuy");
		Assert.Equal(GlobalInitValue.pCoin + 50, pd.GetPropNum(20005));
	}

	[Fact]
	public void ExpRanksUpKeepingTheRestUpToTheLastRank()
	{
		RCPlayerData pd = RCPlayerData.Instance;
		// 317 exp = 10 to reach rank 2 + 300 to reach rank 3 + 7 left over, giving rank 3 with 7
		// exp.
		pd.SetUniqueLevelExpByExp(2, 10 + 300 + 7);
		Assert.Equal(3, pd.GetUniqueLevelRank(2));
		Assert.Equal(7, pd.GetUniqueLevelExp(2));
		// A huge amount stops at the last rank, which is the length of the exp table.
		pd.SetUniqueLevelExpByExp(2, 1000000);
		Assert.Equal(GlobalInitValue.pLevelRankNeedExp.Length, pd.GetUniqueLevelRank(2));
	}

	[Fact]
	public void ModesUnlockByATopThreePlaceAndAFullFruitMeter()
	{
		RCPlayerData pd = RCPlayerData.Instance;
		// Fourth place on mode 1 and a false flag on mode 2 unlock neither mode 2 nor mode 3.
		pd.SetUniqueLevelUnLock(1, 4, true);
		pd.SetUniqueLevelUnLock(2, 1, false);
		Assert.False(pd.GetUniqueLevelUnLock(2) || pd.GetUniqueLevelUnLock(3));
		// Third place on mode 1 and a true flag on mode 2 unlock both modes.
		pd.SetUniqueLevelUnLock(1, 3, false);
		pd.SetUniqueLevelUnLock(2, 6, true);
		Assert.True(pd.GetUniqueLevelUnLock(2) && pd.GetUniqueLevelUnLock(3));
	}

	[Fact]
	public void BoardKeepsItsRowsAndRanksThePlayerFromTheMinimumScore()
	{
		RCPlayerData pd = RCPlayerData.Instance;
		int place;
		// One below the minimum score adds no player row (key -1) and puts the place beyond 100.
		pd.pBestEndlessDis = GlobalInitValue.pMinRankScore - 1;
		Assert.False(pd.GetRankTop20(out place).ContainsKey(-1));
		Assert.True(place > 100);
		// At exactly the minimum, the board keeps pMaxRankItem rows and the player is placed just
		// after them.
		pd.pBestEndlessDis = GlobalInitValue.pMinRankScore;
		Assert.Equal(GlobalInitValue.pMaxRankItem, pd.GetRankTop20(out place).Count);
		Assert.Equal(GlobalInitValue.pMaxRankItem + 1, place);
		// Above the top score, the player's -1 row comes first with place 1.
		pd.pBestEndlessDis = GlobalInitValue.pMaxRankTopScore + 1;
		Assert.Equal(-1, pd.GetRankTop20(out place).Keys.First());
		Assert.Equal(1, place);
	}

	[Fact]
	public void DayCountsStartAgainOnANewDay()
	{
		RCPlayerData pd = RCPlayerData.Instance;
		// After pResetDay is moved to an earlier day, the next SetResetInfo leaves the count at 1
		// instead of building on the earlier 2.
		pd.SetResetInfo(EGlobalResetDayInfo.DayCollectUpCar, 2);
		pd.pResetDay = "20000101";
		pd.SetResetInfo(EGlobalResetDayInfo.DayCollectUpCar, 1);
		Assert.Equal(1, pd.pDayInfo[(int)EGlobalResetDayInfo.DayCollectUpCar]);
	}
}
