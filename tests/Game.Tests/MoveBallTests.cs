/*
 * Plays the ball-runner mode through a scripted player. Each test starts the "Empty" scene, clicks
 * through the start and game panels, and then advances time with wait commands. It checks the
 * ball's distance, the active panels, the audio entries in the screen dump and the MBPlayerData
 * saved on disk. Ball is read through the manager singleton on every access, so after a scene
 * reload it returns the new player object. Running and Speed are the shared steps: Running reaches
 * a moving ball, and Speed measures its rate.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MoveBallTests : TestBase
{
	static MoveBallPlayer Ball { get { return MoveBallManage.Instance.pMoveBallPlayer; } }
	PlayerHost Running()
	{
		PlayerHost player = Start("Empty");
		Run(player, "click Canvas/MBStartPanel/Btn");
		Run(player, "click Canvas/MBGamePanel/BtnStart");
		return player;
	}
	/// <summary>
	/// Samples pCurDis across half a second and divides by 0.5, so a gain of 22 units gives 44 per
	/// second; while time is paused the result is 0.
	/// </summary>
	float Speed(PlayerHost player)
	{
		float from = Ball.pCurDis;
		Run(player, "wait 0.5");
		return (Ball.pCurDis - from) / 0.5f;
	}

	[Fact]
	public void StartButtonSwapsInTheGamePanelAndTheBallShowsItsRank()
	{
		PlayerHost player = Start("Empty");
		Run(player, "click Canvas/MBStartPanel/Btn");

		Assert.False(On("Canvas/MBStartPanel"));
		Assert.True(On("Canvas/MBGamePanel/BtnStart"));
		// Before the run starts, the ball's own label shows rank 20.
		Assert.Equal("20名", Text("MoveBall(Clone)/Text"));
	}

	[Fact]
	public void ARunPlaysMusicMovesTheBallAndItsProgressAndSteers()
	{
		PlayerHost player = Running();
		Run(player, "wait 1");

		Assert.False(On("Canvas/MBGamePanel/BtnStart"));
		Assert.Contains("audio background4", Run(player, "screen"));
		// One second after the start, the ball is near distance 40 and the journey fill is near a
		// tenth.
		Assert.InRange(Ball.pCurDis, 39f, 41f);
		Assert.InRange(Host.Find("Canvas/MBGamePanel/JourneyBG/JourneyImage").GetComponent<Image>().fillAmount, 0.097f, 0.103f);
		Assert.InRange(Host.Find("Canvas/MBGamePanel/JourneyBG/JourneyImage/ImagePoint").GetComponent<RectTransform>().anchoredPosition3D.x, 46f, 49f);
		Assert.True(On("MoveBallCamera(Clone)/SpeedLine"));
		// Holding the axis at -1 for 0.2 s must move the manager itself to an x between -2.5 and
		// -1.5.
		Run(player, "axis Horizontal -1");
		Run(player, "wait 0.2");
		Assert.InRange(MoveBallManage.Instance.transform.position.x, -2.5f, -1.5f);
	}

	[Fact]
	public void BoostBoxesSpeedTheBallUpForThreeSeconds()
	{
		PlayerHost player = Running();
		// Heard steps through 2 s frame by frame, and the boost sound must play within that span;
		// the rate measured next is about 65, not the later 43.
		Assert.True(Heard(player, 2, "speed up"));
		Assert.InRange(Speed(player), 64f, 66f);
		// Another 2.5 s after the 0.5 s sample takes the ball past the three-second boost, and the
		// rate falls back to about 43.
		Run(player, "wait 2.5");
		Assert.InRange(Speed(player), 42.5f, 43.5f);
	}

	[Fact]
	public void AnObstacleKillsTheBallAndTheReviveButtonRestartsTheScene()
	{
		PlayerHost player = Running();
		// Steering right runs the ball into an obstacle within 2.6 s.
		Run(player, "axis Horizontal 1");
		Assert.True(Heard(player, 2.6f, "death"));

		Assert.True(Ball.pIsDie);
		Assert.False(On("MoveBall(Clone)/Model"));
		Assert.True(On("MoveBall(Clone)/DieEff"));
		// The death effect shows first and the model is hidden; the revive panel appears only one
		// second later.
		Assert.False(On("Canvas/MBRevivePanel"));
		Run(player, "wait 1");
		Assert.Equal("当期关卡：1", Text("Canvas/MBRevivePanel/TextLevelNum"));
		Assert.Equal("16名", Text("Canvas/MBRevivePanel/TextRank"));

		// Keeps the dead player so the test can show that the reload creates a new one.
		MoveBallPlayer dead = Ball;
		Run(player, "click Canvas/MBRevivePanel/Btn2");
		Run(player, "wait 0.1");
		Assert.Equal("Empty", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Assert.NotSame(dead, Ball);
		Assert.True(On("Canvas/MBStartPanel"));
		Assert.False(On("Canvas/MBRevivePanel") || On("Canvas/MBBlackPanel") || On("Canvas/MBGamePanel"));
	}

	[Fact]
	public void ARunSavedSilentStopsAtTheFinishAndNextSavesTheNextLevel()
	{
		// Saving level 4 with music and sound off before the start means the run uses these
		// values.
		new MBPlayerData { pLevelID = 4, pMusic = 0, pSound = 0 }.Save();
		PlayerHost player = Running();
		// An empty sound name makes Heard match any "audio " entry, so this asserts twelve silent
		// seconds, which is long enough to reach the finish.
		Assert.False(Heard(player, 12, ""));

		Assert.False(On("Canvas/MBGamePanel"));
		Assert.Equal("1名", Text("Canvas/MBEndPanel/TextRank"));
		Assert.Equal("玩家：100", Text("Canvas/MBEndPanel/TextPlayerCount"));
		// The end panel shows level 5, one past the saved 4, and the next-tips text stays hidden.
		Assert.Equal("当期关卡：5", Text("Canvas/MBEndPanel/TextLevelNum"));
		Assert.False(On("Canvas/MBEndPanel/TextNextTips"));
		Assert.False(On("MoveBallCamera(Clone)/SpeedLine"));
		// After the finish, the distance must not change.
		float stop = Ball.pCurDis;
		Run(player, "wait 0.5");
		Assert.Equal(stop, Ball.pCurDis);

		Run(player, "click Canvas/MBEndPanel/BtnNext");
		Run(player, "wait 0.1");
		// Next writes level 5 to disk and returns to the start panel, where the ball's move speed
		// is 44.
		Assert.Equal(5, Saved<MBPlayerData>().pLevelID);
		Assert.True(On("Canvas/MBStartPanel"));
		Assert.Equal(44, Ball.GetMoveSpeed());
	}

	[Fact]
	public void PauseFreezesTimeAndItsSwitchesSaveAtOnce()
	{
		// Turning off the race game's music and sound does not silence this mode, which still
		// plays its background track.
		RCPlayerData.Instance.pIsMusic = RCPlayerData.Instance.pIsSound = false;
		PlayerHost player = Running();
		Assert.Contains("audio background4", Run(player, "screen"));
		Run(player, "click Canvas/MBGamePanel/BtnPause");
		float dis = Ball.pCurDis;
		Run(player, "wait 0.5");
		// Pause sets the time scale to 0, so half a second of waiting leaves the distance
		// unchanged.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(dis, Ball.pCurDis);

		Run(player, "click Canvas/MBPausePanel/BtnVibrate");
		Run(player, "click Canvas/MBPausePanel/BtnMusic");
		Run(player, "click Canvas/MBPausePanel/BtnSound");
		Assert.True(On("Canvas/MBPausePanel/BtnMusic/ImageClose") && !On("Canvas/MBPausePanel/BtnMusic/ImageOpen"));
		Assert.True(On("Canvas/MBPausePanel/BtnVibrate/ImageClose") && On("Canvas/MBPausePanel/BtnSound/ImageClose"));
		// With music off, the track leaves the screen dump, and all three switches are already
		// saved as 0 while the panel is still open.
		Assert.DoesNotContain("background4", Run(player, "screen"));
		MBPlayerData saved = Saved<MBPlayerData>();
		Assert.Equal(new[] { 0, 0, 0 }, new[] { saved.pVibrate, saved.pMusic, saved.pSound });
		// Switching music back on restarts the track and saves 1.
		Run(player, "click Canvas/MBPausePanel/BtnMusic");
		Assert.Contains("audio background4", Run(player, "screen"));
		Assert.Equal(1, Saved<MBPlayerData>().pMusic);

		Run(player, "click Canvas/MBPausePanel/BtnClose");
		Run(player, "wait 0.5");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Ball.pCurDis > dis);
		Run(player, "click Canvas/MBGamePanel/BtnPause");
		// Btn2 on the pause panel restarts the run: time scale returns to 1, distance to 0, and
		// the start panel is shown.
		Run(player, "click Canvas/MBPausePanel/Btn2");
		Run(player, "wait 0.1");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, Ball.pCurDis);
		Assert.True(On("Canvas/MBStartPanel"));
	}

	[Fact]
	public void TheSaveIsMadeOnFirstLoadEncryptedAndReadBack()
	{
		string file = Path.Combine(Directory.GetCurrentDirectory(), "SaveRes", "MBPlayerData.json");
		// The base constructor wipes SaveRes, so no save exists yet; the first read of Instance
		// writes the file and returns the default sound value 1.
		Assert.False(File.Exists(file));
		Assert.Equal(1, MBPlayerData.Instance.pSound);
		Assert.True(File.Exists(file));

		MBPlayerData.Instance.pLevelID = 3;
		MBPlayerData.Instance.pVibrate = 0;
		MBPlayerData.Instance.Save();
		// The field name is absent from the raw file, yet Saved, which builds a fresh object and
		// loads it, reads the values back, including the untouched music value 1.
		Assert.DoesNotContain("pLevelID", File.ReadAllText(file));
		MBPlayerData saved = Saved<MBPlayerData>();
		Assert.Equal(3, saved.pLevelID);
		Assert.Equal(0, saved.pVibrate);
		Assert.Equal(1, saved.pMusic);
	}
}
