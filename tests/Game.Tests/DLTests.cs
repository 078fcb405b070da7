/*
 * Checks the DL panels and the guide logic. The about and activity-explanation panels are read
 * through the host's screen and tree dumps. Guide progress is worked out from PassDataHandle and
 * PlayerData that the test saves before it first uses DLGuideManager. The DLGameGlobalData
 * singleton is checked for its fixed tuning values once Main has started.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DLTests : TestBase
{
	[Fact]
	public void AboutShowsTheChannelTextsAndCloseHidesIt()
	{
		PlayerHost player = Start("Main");
		Run(player, "open DLAboutUSPanel");
		string screen = Run(player, "screen");
		Assert.Contains("AbouInfo \"About this game\"", screen);
		Assert.Contains("StateMents \"Statement\"", screen);
		Run(player, "click Canvas/DLAboutUSPanel/Close");
		Assert.DoesNotContain("DLAboutUSPanel", Run(player, "screen"));
	}

	[Fact]
	public void ActivityExplanationShowsTheRowAndTheCollectedCounts()
	{
		// Counts are set before the scene starts so that the panel can show them as collected
		// amounts out of 30.
		DataCenter.Instance.PlayerData.DLPropDataInfo[20013] = 12;
		DataCenter.Instance.PlayerData.DLPropDataInfo[20009] = 4;
		PlayerHost player = Start("Main");
		Run(player, "open DLActiviyExplicationPanel");
		// setparam picks the DLActivityData row. Row 3 shows its explanation and both counts, row
		// 2 empties the second extra line, and row 1 empties the first.
		Run(player, "send Canvas/DLActiviyExplicationPanel setparam 3");
		string screen = Run(player, "tree Canvas/DLActiviyExplicationPanel");
		Assert.Contains("ContextTxt \"" + ConfigDataT<DLActivityData>.dataMap[3].explanation + "\"", screen);
		Assert.Contains("ContextTxtEx1 \"已搜集话费：12/30元\"", screen);
		Assert.Contains("ContextTxtEx2 \"已搜集图腾：4/30个\"", screen);
		Run(player, "send Canvas/DLActiviyExplicationPanel setparam 2");
		Assert.Contains("ContextTxtEx2 \"\"", Run(player, "tree Canvas/DLActiviyExplicationPanel"));
		Run(player, "send Canvas/DLActiviyExplicationPanel setparam 1");
		screen = Run(player, "tree Canvas/DLActiviyExplicationPanel");
		Assert.Contains("ContextTxt \"" + ConfigDataT<DLActivityData>.dataMap[1].explanation + "\"", screen);
		Assert.Contains("ContextTxtEx1 \"\"", screen);
		Run(player, "click Canvas/DLActiviyExplicationPanel/SureBtn");
		Assert.False(On("Canvas/DLActiviyExplicationPanel"));
	}

	[Fact]
	public void GuideProgressAnswersFromTheSavedData()
	{
		// Pass progress {3, 0} marks section one as finished and section two as not.
		new PassDataHandle { PassInfo = new List<int> { 3, 0 } }.Save();
		new PlayerData { FinishDLGuide = 1, DLPropDataInfo = new Dictionary<int, int> { { 20013, 7 } } }.Save();
		DLGuideManager guide = DLGuideManager.Instance;
		Assert.False(guide.FirstInGame());
		Assert.True(guide.SectionOneFinish());
		Assert.False(guide.SectionTwoFinish());
		Assert.False(guide.IsFinishJumpMenu());
		Assert.Equal(7, DataCenter.Instance.PlayerData.DLPropDataInfo[20013]);
		// After the second section is marked done, IsShowInGameItem stays false until
		// IsAllFinished is called. Only after that call do IsAllFinish and IsShowInGameItem turn
		// true, so that call order matters.
		DataCenter.Instance.PassData.PassInfo[1] = 1;
		Assert.False(guide.IsShowInGameItem());
		Assert.True(guide.IsAllFinished());
		Assert.True(guide.IsAllFinish);
		Assert.True(guide.IsShowInGameItem());
	}

	[Fact]
	public void GlobalTuningHoldsTheShippedValues()
	{
		Start("Main");
		DLGameGlobalData data = SingletonNoMono<DLGameGlobalData>.Instance;
		// Fixed tuning expected after Main starts; note that the exchange limit is a string.
		Assert.Equal("30", data.maxRMBtoexchange);
		Assert.Equal(5.5f, data.rebornUISliderTime);
		Assert.Equal(3, data.LevelStartHp);
		Assert.Equal(new List<int> { 101, 102 }, data.picturePanel_package);
		Assert.Equal(new List<int> { 104 }, data.passSelectPanel_package);
	}
}
