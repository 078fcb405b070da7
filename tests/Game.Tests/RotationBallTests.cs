/*
 * Plays the rotation-ball mode in the RotationEmpty scene. A start button runs a three-step
 * countdown, after which the ball runs along z for score and diamonds. An obstacle sends it to the
 * revive panel and then to the failure panel, and a settings panel switches music and sound.
 * Diamonds, the best score and the switches are checked both on screen and in RBPlayerData as
 * saved on disk. The last two tests drive parts directly: a render unit that previews the ball in
 * a RawImage, and a path state fed hand-made points.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RotationBallTests : TestBase
{
	/// <summary>
	/// Path prefixes for the game, revive, failure and setting panels.
	/// </summary>
	const string G = "Canvas/RBGamePanel/", R = "Canvas/RBRevivePanel/", F = "Canvas/RBFailurePanel/", S = "Canvas/RBSettingPanel/";
	static Vector3 BallAt() { return Host.Find("RotationBall(Clone)").transform.position; }
	// Started, run into the obstacle at z 100 (the counter takes 3 s, the ball runs 10 a second).
	PlayerHost Dead()
	{
		PlayerHost player = Start("RotationEmpty");
		Run(player, "click " + G + "BtnStart");
		Run(player, "wait 13");
		return player;
	}

	[Fact]
	public void TheStartButtonCountsDownAndTheBallRunsForScoreAndDiamonds()
	{
		// A save file holding non-JSON text must not stop the scene: the score starts empty and
		// the diamond count at 0.
		System.IO.File.WriteAllText("SaveRes/RBPlayerData.json", "damaged");
		PlayerHost player = Start("RotationEmpty");
		Assert.Equal("", Text(G + "Score"));
		Assert.Equal("0", Text(G + "Diamond/Txt"));
		Run(player, "click " + G + "BtnStart");

		Assert.False(On(G + "BtnStart"));
		Assert.True(On(G + "Nums/3") && !On(G + "Nums/2"));
		Assert.Contains("audio Count_down3", Run(player, "screen"));
		Run(player, "wait 1");
		Assert.True(On(G + "Nums/2") && !On(G + "Nums/3"));
		Run(player, "wait 1.9");
		// At 2.9 s the count is still running, and the ball waits at its start point (3, 1, 0).
		Assert.Equal(new Vector3(3, 1, 0), BallAt());
		Run(player, "wait 1.1");
		Assert.False(On(G + "Nums/1"));
		// One second into the run, the score and z are both near 10.
		Assert.InRange(int.Parse(Text(G + "Score")), 9, 11);
		Assert.InRange(BallAt().z, 9, 11);
		Run(player, "wait 3");
		Assert.Equal("1", Text(G + "Diamond/Txt"));
		// The first diamond is picked up by 7 s and saved at once.
		Assert.Equal(1, Saved<RBPlayerData>().pDiamond);
	}

	[Fact]
	public void TheFirstReviveIsFreeLaterOnesCostDiamondsAndTheBallRewinds()
	{
		RBPlayerData.Instance.pDiamond = 10;
		PlayerHost player = Dead();
		// With 10 diamonds, the first death offers the free revive button rather than the paid
		// one.
		Assert.True(On(R + "BtnRevive2") && !On(R + "BtnRevive"));
		Assert.InRange(BallAt().z, 98, 99);

		Run(player, "click " + R + "BtnRevive2");
		Run(player, "wait 9.2");
		// Reviving rewinds the ball toward the start: it is near 11 at 9.2 s, then about 5 further
		// half a second later, matching 10 units a second.
		Assert.InRange(BallAt().z, 10, 12);
		Run(player, "wait 0.5");
		Assert.InRange(BallAt().z, 14, 17);

		Run(player, "wait 9");
		Assert.True(On(R + "BtnRevive") && !On(R + "BtnRevive2"));
		Run(player, "click " + R + "BtnRevive");
		// The paid revive leaves 1 of the 10 diamonds saved, so it cost 9.
		Assert.Equal(1, Saved<RBPlayerData>().pDiamond);
		Run(player, "wait 18.5");
		Assert.True(On(R + "BtnRevive"));
		Vector3 dead = BallAt();
		// With only 1 diamond left, the paid revive goes to the failure panel instead, spends
		// nothing and leaves the ball where it died.
		Run(player, "click " + R + "BtnRevive");
		Run(player, "wait 1");
		Assert.False(On("Canvas/RBRevivePanel"));
		Assert.True(On("Canvas/RBFailurePanel"));
		Assert.Equal(1, RBPlayerData.Instance.pDiamond);
		Assert.Equal(dead, BallAt());
	}

	[Fact]
	public void FailureSavesTheBestScoreAndGoesBackOrReplays()
	{
		PlayerHost player = Dead();
		Run(player, "click " + R + "BtnBack");
		// The failure panel shows the run's score of 98 and a best of 0 from before this run.
		Assert.Equal("98", Text(F + "Score"));
		Assert.Equal("历史最高分:0", Text(F + "HistoryScore"));
		// A marker made in the running scene is destroyed by the back button, which shows that the
		// scene was loaded again.
		GameObject marker = new GameObject("SceneMarker");
		Run(player, "click " + F + "BtnBack");
		Run(player, "wait 0.1");
		Assert.Equal(98, Saved<RBPlayerData>().HistoryScore);
		Assert.True(marker == null);
		Assert.Equal("RotationEmpty", Application.loadedLevelName);
		Assert.True(On(G + "BtnStart") && !On("Canvas/RBBlackPanel") && !On("Canvas/RBFailurePanel"));

		// Lowering the best score in memory to 50 shows 50 on the next failure, and replay then
		// saves 98 over it.
		RBPlayerData.Instance.HistoryScore = 50;
		Run(player, "click " + G + "BtnStart");
		Run(player, "wait 13");
		Run(player, "click " + R + "BtnBack");
		Assert.Equal("历史最高分:50", Text(F + "HistoryScore"));
		GameObject ball = Host.Find("RotationBall(Clone)");
		Run(player, "click " + F + "BtnReplay");
		Assert.Equal(98, Saved<RBPlayerData>().HistoryScore);
		// Replay destroys the old ball and places a new one at the start without a reload, and the
		// score text goes back to empty.
		Assert.True(ball == null);
		Assert.Equal(new Vector3(3, 1, 0), BallAt());
		Assert.True(On(G + "BtnStart") && !On("Canvas/RBFailurePanel"));
		Assert.Equal("", Text(G + "Score"));
	}

	[Fact]
	public void SettingsToggleAndSaveMusicAndSound()
	{
		// The race game's music flag does not govern this mode: music starts on, and the first
		// click switches it off and saves 0.
		RCPlayerData.Instance.pIsMusic = false;
		PlayerHost player = Start("RotationEmpty");
		Run(player, "open RBSettingPanel");
		Run(player, "click " + S + "Ctl/Music");
		Assert.True(On(S + "Ctl/Music/ImageClose") && !On(S + "Ctl/Music/ImageOpen"));
		Assert.Equal(0, Saved<RBPlayerData>().pMusic);
		Assert.DoesNotContain("audio bgm", Run(player, "screen"));
		Run(player, "click " + S + "Ctl/Music");
		Assert.Contains("audio bgm_main", Run(player, "screen"));
		Assert.Equal(1, Saved<RBPlayerData>().pMusic);
		Run(player, "click " + S + "Ctl/Audio");
		Assert.True(On(S + "Ctl/Audio/ImageClose") && !On(S + "Ctl/Audio/ImageOpen"));
		Assert.Equal(0, Saved<RBPlayerData>().pSound);

		Run(player, "click " + S + "BtnClose");
		Assert.False(On("Canvas/RBSettingPanel"));
		Run(player, "open RBSettingPanel");
		Run(player, "click " + S + "BtnSure");
		Assert.False(On("Canvas/RBSettingPanel"));
		Run(player, "click " + G + "BtnStart");
		// With sound off, the countdown after the start button plays no audio.
		Assert.DoesNotContain("audio Count_down", Run(player, "screen"));
	}

	[Fact]
	public void ThePreviewRendersTheBallAndStepsItsHue()
	{
		GameObject image = new GameObject("Raw");
		// The 200 by 100 rect sets the render texture's size, so its width comes out as 200.
		image.AddComponent<RectTransform>().sizeDelta = new Vector2(200, 100);
		image.AddComponent<RawImage>();
		RBRenderUnit unit = new RBRenderUnit(image.AddComponent<UIRawImage>());
		unit.AddIdle();

		Assert.Same(unit.pTexture, image.GetComponent<RawImage>().texture);
		Assert.Equal(200, unit.pTexture.width);
		Assert.Equal(38, unit.pRenderTexObj.pCamera.fieldOfView);
		Transform role = unit.pRenderTexObj.pCamera.transform.Find("Idles/Role");
		Material ball = role.Find("Ball").GetComponent<MeshRenderer>().sharedMaterial;
		float hue = RBPlayerDataGameData.Instance.Hue;
		// The ball's color is the HSV of the shared Hue with saturation 0.73 and full value; after
		// 30 frames Hue is one degree further, wrapping at 360, and the road has the same color.
		Assert.Equal(Color.HSVToRGB(hue / 360, 0.73f, 1), ball.GetColor("_Color"));
		Frames(30);
		Assert.Equal((hue + 1) % 360, RBPlayerDataGameData.Instance.Hue);
		Assert.Equal(ball.GetColor("_Color"), role.Find("Road").GetComponent<MeshRenderer>().sharedMaterial.GetColor("_Color"));
		Assert.NotEqual(Quaternion.identity, role.Find("Ball").localRotation);

		// ReleaseSource destroys the preview camera, and Unity's null check reports it after one
		// frame.
		unit.ReleaseSource();
		Frames(1);
		Assert.True(unit.pRenderTexObj.pCamera == null);
	}

	[Fact]
	public void ThePathTurnsToEachPointStartsOverAndPlaysBackToTheRevivePoint()
	{
		List<Vector3> points = new List<Vector3>();
		List<Quaternion> quas = new List<Quaternion>();
		for (int i = 0; i < 30; i++)
		{
			// Points 0 to 25 run along z from 0 to 50, two units apart, then points 26 to 29 turn
			// onto x at 2, 4, 6 and 8; each rotation rolls 10 degrees more around z.
			points.Add(i <= 25 ? new Vector3(0, 0, 2 * i) : new Vector3(2 * (i - 25), 0, 50));
			quas.Add(Quaternion.Euler(0, 0, 10 * i));
		}
		Transform ball = Object.Instantiate(Resources.Load<GameObject>("Prefabs/RotationBall/RotationBall")).transform;
		RotationPathState state = ball.GetComponent<RotationPathState>();
		state.Ready(points, quas);
		state.Run();
		// 265 frames of 0.02 s put the ball past the turn at an x between 2.5 and 3.5, facing +x,
		// with its model at the roll of point 27.
		Frames(265);

		Assert.InRange(ball.position.x, 2.5f, 3.5f);
		Assert.InRange(Vector3.Dot(ball.rotation * Vector3.forward, Vector3.right), 0.99f, 1.01f);
		Assert.True(quas[27] == ball.Find("Model").rotation);

		// Revive plays the ball back to about z 44 and then forward again to between 49 and 50,
		// while the score keeps rising.
		state.Revive();
		float score = RBPlayerDataGameData.Instance.Score, back = float.MaxValue;
		for (int i = 0; i < 75; i++)
		{
			Frames(1);
			back = Mathf.Min(back, ball.position.z);
		}
		Assert.InRange(back, 43.8f, 44.2f);
		Assert.InRange(ball.position.z, 49, 50);
		Assert.True(RBPlayerDataGameData.Instance.Score > score);

		Frames(50);
		// Fifty frames later the path has started over, with the ball near the first point.
		Assert.InRange((ball.position - points[0]).magnitude, 0, 3);
		Assert.InRange(ball.position.z, 0.5f, 3);

		state.Ready(points, quas);
		state.Run();
		// Reviving right after Run still moves forward: after 30 frames the ball is at a z of 5 to
		// 7 on x 0.
		state.Revive();
		Frames(30);
		Assert.InRange(ball.position.z, 5, 7);
		Assert.Equal(0, ball.position.x, 3);
	}
}
