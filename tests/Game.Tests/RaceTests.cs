/*
 * Tests the racing mode reached from the Main scene. A level panel or the guide loads GameScreen,
 * shows a card, and runs a countdown into the HUD. The tests then read the racer, the HUD images,
 * the camera rig and the saved RCPlayerData. Setup writes singleton flags such as pIsFinishGuide
 * or pLevelUnLock before Start, and the menu then reads them. Race is the shortcut to a running
 * mode-1 race. Racer is read fresh each time because the character manager can drop its player.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : TestBase
{
	/// <summary>
	/// Path prefixes for the game panel and its race-info group.
	/// </summary>
	const string HUD = "Canvas/CMGamePanel/", INFO = HUD + "CMUIRaceInfo/";

	static Image Img(string path) { return Host.Find(path).GetComponent<Image>(); }
	static SEHPlayer Racer() { return SEHCharacterManager.Instance.pPlayer; }

	// From the menu, with the guide done, to the HUD of a mode-1 race (the countdown running).
	PlayerHost Race()
	{
		RCPlayerData.Instance.pIsFinishGuide = true;
		PlayerHost player = Start("Main");
		RCPlayerData.Instance.pCurUniqueLevelID = 1;
		RCUILogic.Instance.GetMainPanel().SimpleStart();
		Run(player, "wait 2.1");
		Assert.True(On("Canvas/CMGamePanel"));
		return player;
	}

	[Theory]
	[InlineData(1, "CMUISelectInfo/BtnStartNormal", "CMVSPanel", "Background4")]
	[InlineData(3, "CMUIRank/BtnStartRank", "CMGameBuyPanel", "Background5")]
	public void ALevelPanelStartLoadsTheRaceAndShowsItsCardThenTheHUD(int mode, string start, string card, string music)
	{
		RCPlayerData pd = RCPlayerData.Instance;
		pd.pIsFinishGuide = pd.pIsFirstRankEditor = true;
		// Unlocking level 3 makes the mode-3 item selectable; item indices start at 0, so mode 1
		// is Item0.
		pd.pLevelUnLock.Add(3);
		PlayerHost player = Start("Main");
		Run(player, "open CMLevelPanel");
		Run(player, "click Canvas/CMLevelPanel/LevelInfo/ScrollView/Viewport/Content/Item" + (mode - 1) + "/Content/ObjUnLock/BtnSelect");
		Run(player, "click Canvas/CMLevelPanel/CMUILevelInfo/" + start);
		Run(player, "wait 0.1");

		Assert.Equal("GameScreen", Application.loadedLevelName);
		// Both modes load the same four checkpoints.
		Assert.Equal(new[] { 40, 60, 80, 100 }, GameSceneManager.Instance.pProcessList);
		// Of the Canvas children, only the mode's card is active, and each mode plays its own
		// background track.
		Assert.Equal(new[] { card }, Host.Find("Canvas").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
		Assert.True(On("Canvas/" + card));
		Assert.Contains("audio " + music, Run(player, "screen"));
		Assert.NotNull(Racer());

		// The mode-3 card is a buy panel that waits for its start button, while the mode-1 card
		// gives way to the HUD after the 2.1 s wait with no click.
		if (mode == 3)
			Run(player, "click Canvas/CMGameBuyPanel/Content/BtnStart");
		Run(player, "wait 2.1");
		Assert.False(On("Canvas/" + card));
		Assert.True(On("Canvas/CMGamePanel"));
	}

	[Fact]
	public void TheHUDTracksTheRaceFillsTheMeterAndTheSpeedButtonBoostsToTheWin()
	{
		PlayerHost player = Race();
		Assert.True(On(INFO + "Heads/4002_Head") && On(INFO + "Heads/4101_Head"));
		// Heads for two racers are checked by id, along with three ImgRace markers under Race.
		Assert.Equal(3, Host.Find(INFO + "Race").transform.Cast<Transform>().Count(t => t.name.StartsWith("ImgRace")));
		Run(player, "wait 5");
		Assert.Equal(Racer().pCurRanking.ToString(), Text(INFO + "Race/Title/Num"));
		Assert.True(Img(INFO + "Race/ImgFill").fillAmount > 0);
		// At five seconds the meter is only partly full, and the speed button stays hidden until
		// the meter fills, which happens by eleven seconds.
		Assert.InRange(Img(INFO + "Lights/ImgFill").fillAmount, 0.1f, 0.9f);
		Assert.False(On(INFO + "BtnSpeed"));

		Run(player, "wait 6");
		Assert.True(On(INFO + "BtnSpeed"));
		// When the button appears, the lights and the speed object hide; pressing it brings them
		// back, empties the meter and sets the acceleration symbol.
		Assert.False(On(INFO + "Lights") || On(HUD + "ObjSpeed"));
		float z = Racer().transform.position.z;
		Run(player, "click " + INFO + "BtnSpeed");
		Assert.False(On(INFO + "BtnSpeed"));
		Assert.True(On(INFO + "Lights") && On(HUD + "ObjSpeed"));
		Assert.Equal(0, Img(INFO + "Lights/ImgFill").fillAmount);
		Assert.Equal(SymbolType.Acce, Img(HUD + "ImgSymbol").overrideSprite.name);
		Run(player, "wait 1");
		// The boost shows as a one-second z gain larger than 1.2 times the racer's Speed value.
		Assert.True(Racer().transform.position.z - z > Racer().Speed * 1.2f);
		Run(player, "wait 10");
		// Ten more seconds finish the race in first place.
		Assert.Equal("1", Text("Canvas/CMVictoryPanel/TxtRank"));
	}

	[Fact]
	public void TheFirstRaceStopsForTheGuideThenTheButtonsSteer()
	{
		const string GUIDE = "Canvas/CMGuidePanel/Section/";
		// Without pIsFinishGuide, the Main scene shows the guide, and its start button sets the
		// level id to 0 whatever was set before.
		PlayerHost player = Start("Main");
		RCPlayerData.Instance.pCurUniqueLevelID = 2;
		Run(player, "click " + GUIDE + "Main/BtnStart");
		Assert.Equal(0, RCPlayerData.Instance.pCurUniqueLevelID);
		Run(player, "wait 0.5");
		Run(player, "click Canvas/CMGameBuyPanel/Content/BtnStart");
		// Six seconds after the buy panel's start, the guide stops time at the left step and hides
		// the HUD's own left button.
		Run(player, "wait 6");
		Assert.True(On(GUIDE + "Left"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(On(HUD + "BtnLeft"));

		Run(player, "click " + GUIDE + "Left/BtnLeft");
		Run(player, "wait 1");
		// Lanes sit at x -3, 0 and 3, and each press moves one lane, so two lefts from 3 end at
		// -3.
		Assert.Equal(-3, Racer().transform.position.x, 3);
		Run(player, "wait 2");
		Assert.True(On(GUIDE + "Right"));
		Assert.Equal(0, Time.timeScale);
		Run(player, "click " + GUIDE + "Right/BtnRight");
		Run(player, "wait 1");
		Assert.Equal(0, Racer().transform.position.x, 3);
		// The guide is saved as finished once the right step is done, and the HUD buttons take
		// over steering.
		Assert.True(Saved<RCPlayerData>().pIsFinishGuide);

		Run(player, "click " + HUD + "BtnRight");
		Run(player, "wait 1");
		Assert.Equal(3, Racer().transform.position.x, 3);
		Run(player, "click " + HUD + "BtnLeft");
		Run(player, "click " + HUD + "BtnLeft");
		Run(player, "wait 1");
		Assert.Equal(-3, Racer().transform.position.x, 3);
	}

	// A mode-2 race from the level panel, driven through without a boost: the meter fills and opens mode 3, an AI wins.
	[Fact]
	public void PassingTheFinishRecordsTheRaceShowsThePlaceAndReturnsToTheMenu()
	{
		// Mode 2 is Item1, and unlocking level 2 makes it selectable.
		RCPlayerData.Instance.pIsFinishGuide = true;
		RCPlayerData.Instance.pLevelUnLock.Add(2);
		PlayerHost player = Start("Main");
		Run(player, "open CMLevelPanel");
		Run(player, "click Canvas/CMLevelPanel/LevelInfo/ScrollView/Viewport/Content/Item1/Content/ObjUnLock/BtnSelect");
		Run(player, "click Canvas/CMLevelPanel/CMUILevelInfo/CMUISelectInfo/BtnStartNormal");
		// Thirty seconds without a boost take the racer past the finish, but an AI wins, so the
		// place is 2.
		Run(player, "wait 30");
		Assert.True(Racer().pIsPassGame);
		Assert.False(On("Canvas/CMGamePanel"));
		Assert.Equal("2", Text("Canvas/CMVictoryPanel/TxtRank"));
		RCPlayerData saved = Saved<RCPlayerData>();
		// The record is the place, a bar, then the first win-experience value, and level 3 is now
		// unlocked in the save.
		Assert.Equal("2|" + GlobalInitValue.pWinLevelExp[0], saved.pRecordUniqueDegree);
		Assert.True(saved.GetUniqueLevelUnLock(3));

		// OK returns to Main in menu state with the main and level panels open, clears the record
		// in memory and stores place 2 as the rank of level 2.
		Run(player, "click Canvas/CMVictoryPanel/BtnOk");
		Run(player, "wait 0.1");
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.IsType<GSMenu>(GameStateManager.Instance.pCurrentGS);
		Assert.Equal(new[] { "CMMainPanel", "CMLevelPanel" }, Host.Find("Canvas").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
		Assert.Equal(string.Empty, RCPlayerData.Instance.pRecordUniqueDegree);
		Assert.Equal(2, RCPlayerData.Instance.GetUniqueLevelRank(2));
	}

	[Fact]
	public void TheCameraRigShakesEasesZoomsShowsEffectsAndStopsOncePassed()
	{
		PlayerHost player = Race();
		// The begin status is set to None for the camera checks and set back to Run before the
		// racer is sped past the finish.
		SEHGameBeginManage.Instance.SetStatus(EGameBeginStatus.None);
		SEHCameraManage rig = SEHCameraManage.Instance;
		Transform cam = rig.pCameraParent;

		// A SpeedUp shake ends within 0.5 s and the position then stays still, while SpeedUpLoop
		// keeps moving it.
		rig.StartCameraShake(CameraShakeType.SpeedUp);
		Run(player, "wait 0.5");
		Vector3 shaken = cam.localPosition;
		Run(player, "wait 0.2");
		Assert.Equal(shaken, cam.localPosition);
		rig.StartCameraShake(CameraShakeType.SpeedUpLoop);
		rig.StartCameraShake(CameraShakeType.Blast);
		Run(player, "wait 0.5");
		Assert.NotEqual(shaken, cam.localPosition);
		// Blast started on top of the loop leaves the angles at zero, but after ResetShake a lone
		// Blast turns the camera within 0.05 s.
		Assert.Equal(Vector3.zero, cam.localEulerAngles);
		rig.ResetShake();
		rig.StartCameraShake(CameraShakeType.Blast);
		Run(player, "wait 0.05");
		Assert.NotEqual(Vector3.zero, cam.localEulerAngles);
		rig.ResetShake();

		// The current transform data is kept so it can be restored later; data[0] is the world
		// position.
		Vector3[] data = rig.GetCurCameraTransformData();
		rig.StartCameraMove(true, new Vector3(0, 2, 1), false, Vector3.zero, 5);
		rig.SetFOV(75);
		rig.SetFar(100);
		Run(player, "wait 3");
		// At speed 5, three seconds bring the local position and field of view within 0.05 of
		// their targets, while the far plane is set at once.
		Assert.True(Vector3.Distance(cam.localPosition, new Vector3(0, 2, 1)) < 0.05f);
		Assert.True(Mathf.Abs(rig.pCamera.fieldOfView - 75) < 0.05f);
		Assert.Equal(100, rig.pCamera.farClipPlane);
		rig.SetCameraTransformData(data);
		Assert.Equal(data[0], cam.position);
		rig.ResetFOV();
		rig.ResetFar();
		rig.StartCamereMovePosY(1, 5);
		Run(player, "wait 3");
		Assert.True(Mathf.Abs(cam.localPosition.y - 1) < 0.05f);
		// ResetFOV and ResetFar return the values to 60 and 1000.
		Assert.True(Mathf.Abs(rig.pCamera.fieldOfView - 60) < 0.05f);
		Assert.Equal(1000, rig.pCamera.farClipPlane);
		rig.StartCamereMoveAngleZ(-10);
		Run(player, "wait 1");
		// A zero rotation set by hand after the Z tilt has run for a second stays put, so the tilt
		// no longer writes the angles.
		cam.localEulerAngles = Vector3.zero;
		Run(player, "wait 0.1");
		Assert.Equal(Vector3.zero, cam.localEulerAngles);

		rig.ShowSpeedLine1Eff(true);
		rig.ShowSpeedLine1Eff(false);
		rig.ShowSpeedLine1Eff(true);
		// Toggling the speed-line effect on, off, then on leaves one active UI_10006 child under
		// the camera parent.
		Assert.Single(cam.Cast<Transform>(), t => t.name == "UI_10006" && t.gameObject.activeSelf);

		rig.CreateWeatherEffect(2);
		rig.StartWeatherEffectLogic(2);
		// Weather 2 switches the sky map to 3 and shows its camera effect; after 50.1 s the sky
		// map is back to 0.
		Assert.Equal(3, SkyBoxLogic.Instance.GetCurIdSkyMap());
		Assert.True(On("SEHCameraManage(Clone)/EScamera_7"));
		Run(player, "wait 50.1");
		Assert.Equal(0, SkyBoxLogic.Instance.GetCurIdSkyMap());

		float y = cam.localPosition.y;
		rig.StartDoubleJumpCamera();
		Racer().transform.position = new Vector3(0, Racer().pGroundHeight + 9, Racer().transform.position.z);
		Run(player, "wait 0.1");
		// Lifting the racer 9 above the ground during a double jump raises the camera by 3.
		Assert.Equal(y + 3, cam.localPosition.y, 3);

		SEHGameBeginManage.Instance.SetStatus(EGameBeginStatus.Run);
		Racer().Speed = 10000;
		Run(player, "wait 0.1");
		Assert.True(Racer().pIsPassGame);
		rig.StartCamereMovePosY(5, 5);
		Run(player, "wait 1");
		// Once the racer has passed the finish, a Y move toward 5 does not get there within a
		// second.
		Assert.True(cam.localPosition.y < 5);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void BackFromBattleClearsTheRaceAfterTheEffectAndReturns(bool endless)
	{
		PlayerHost player = Race();
		GameState race = GameStateManager.Instance.pCurrentGS;
		(endless ? (GameState)new GSB2E() : new GSB2G()).SwitchGS();
		Assert.Equal(endless, Host.Roots.Any(go => go.name.StartsWith("10004")));
		Run(player, "wait 1.3");
		Assert.NotNull(Racer());
		// The racer survives 1.3 s and is gone by 1.5 s; the level length is then 0 and the sky
		// box off, and the current state is still the race state.
		Run(player, "wait 0.2");
		Assert.Null(Racer());
		Assert.Equal(0, SceneSectionManager.Instance.GetLevelLength());
		Assert.False(SkyBoxLogic.Instance.gameObject.activeSelf);
		Assert.Same(race, GameStateManager.Instance.pCurrentGS);
	}
}
