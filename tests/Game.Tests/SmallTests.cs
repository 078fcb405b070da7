/*
 * Checks small game parts one at a time, mostly without a scene: the UI effect manager, tweeners
 * and buttons, prefab views loaded from Resources, a panel that stops time, render hooks, camera
 * shake curves and path gizmos. View instantiates a prefab and returns its component, and each
 * test then calls Create or SetInfo itself. Because the base constructor clears the singletons,
 * counters such as effect ids start over in each test.
 */
using System.Linq;
using System.Reflection;
using UGUI;
using UnityEngine;
using Xunit;

public class SmallTests : TestBase
{
	static T View<T>(string path) where T : Component
	{
		GameObject go = Object.Instantiate(Resources.Load<GameObject>(path)) as GameObject;
		return go.GetComponent<T>();
	}

	[Fact]
	public void EffectsGetIncreasingIdsAndStopByIdOrWhenTheirSystemStops()
	{
		// Effects are played only after a GameInterface object exists in the world.
		new GameObject("GameInterface").AddComponent<GameInterface>();
		Transform parent = new GameObject("Panel").transform;
		EffectSometing first = MiscUIAnimationManager.Instance.PlayEffect(parent, "Prefabs/Effects/UI_10002", new Vector3(1, 2, 0), null, true);
		EffectSometing second = MiscUIAnimationManager.Instance.PlayEffect(parent, "Prefabs/Effects/UI_10006", Vector3.zero, null, true);
		EffectSometing once = MiscUIAnimationManager.Instance.PlayEffect(parent, "Prefabs/Effects/UI_10006", Vector3.zero);
		// Ids count up from 1 in call order; the third call leaves out the final flag.
		Assert.Equal(new[] { 1, 2, 3 }, new[] { first.EffectID, second.EffectID, once.EffectID });
		Assert.Same(parent, first.pSystem.transform.parent);
		Assert.Equal(new Vector3(1, 2, 0), first.pSystem.transform.localPosition);
		Assert.True(first.pSystem.isPlaying);
		MiscUIAnimationManager.Instance.StopEffect(first.EffectID);
		once.pSystem.Stop();
		// Stopping by id, and stopping the system of the effect made without that flag, both
		// destroy the effect within two frames, leaving the second effect as the panel's only
		// child.
		Frames(2);
		Assert.True(first.pSystem == null);
		Assert.True(once.pSystem == null);
		Assert.Equal(1, parent.childCount);
		Assert.True(second.pSystem.isPlaying);
	}

	[Fact]
	public void BossShakePlaysTweenersAndAnimatingButtonsBounce()
	{
		GameObject boss = new GameObject("BossHp");
		boss.AddComponent<PlayTween>();
		UITweenerBase tweener = boss.AddComponent<UITweenerBase>();
		tweener.duration = 0.1f;
		tweener.enabled = false;
		new MiscUGUIAnimation().BossHpShake(boss);
		Frames(1);
		// The tweener starts disabled, yet one 0.02 s frame of a 0.1 s tween after the boss shake
		// leaves its factor strictly between 0 and 1, so the shake enabled and advanced it.
		Assert.True(tweener.factor > 0f && tweener.factor < 1f);

		UIButton button = new GameObject("Btn").AddComponent<UIButton>();
		button.OnPointerDown(null);
		// Pointer down scales the button to 0.7 and five frames bring it back to one; with
		// NeedAnimate off, the scale does not change.
		Assert.Equal(0.7f, button.transform.localScale.x);
		Frames(5);
		Assert.Equal(Vector3.one, button.transform.localScale);
		button.NeedAnimate = false;
		button.OnPointerDown(null);
		Assert.Equal(Vector3.one, button.transform.localScale);
	}

	[Fact]
	public void ControlsShowIconBackgroundStarsAndOneGoalTip()
	{
		UIButtonDot dot = View<UIButtonDot>("Prefabs/UI/UIButtonDot");
		dot.Create();
		// Get mode gives the yellow background; Refresh without a mode switches to Using with
		// blue, and an empty path keeps the previous icon.
		dot.Refresh("Image/Icon/prop_20009", UIButtonDotMode.Get);
		Assert.Equal("prop_20009", dot.ImgSpirte.overrideSprite.name);
		Assert.Equal("btnBgYellow", dot.BGSprite.overrideSprite.name);
		dot.Refresh("Image/Icon/prop_20013");
		Assert.Equal(UIButtonDotMode.Using, dot.ButtonMode);
		Assert.Equal("btnBgBlue", dot.BGSprite.overrideSprite.name);
		dot.Refresh("");
		Assert.Equal("prop_20013", dot.ImgSpirte.overrideSprite.name);

		UIStarItem star = View<UIStarItem>("Prefabs/UI/UIStarItem");
		star.Create();
		UITweenerBase[] tweeners = star.GetComponents<UITweenerBase>();
		star.PlayShowAnimation();
		Frames(30);
		Assert.All(tweeners, t => Assert.Equal(1f, t.factor));
		// After 30 frames every tweener has reached factor 1, and playing again restarts each one
		// at 0 and enabled.
		star.PlayShowAnimation();
		Assert.All(tweeners, t => Assert.True(t.enabled && t.factor == 0f));

		VictoryGoalItem goal = View<VictoryGoalItem>("Prefabs/UI/VictoryGoalItem");
		goal.Create();
		goal.SetInfo("3/5");
		// The goal item shows the value text and exactly one of its two tips.
		goal.SetGoalReach(false);
		Assert.Equal("3/5", goal.transform.Find("ValueText").GetComponent<UnityEngine.UI.Text>().text);
		Assert.False(goal.transform.Find("OkTip").gameObject.activeSelf);
		Assert.True(goal.transform.Find("NotOkTip").gameObject.activeSelf);
		goal.SetGoalReach(true);
		Assert.True(goal.transform.Find("OkTip").gameObject.activeSelf);
		Assert.False(goal.transform.Find("NotOkTip").gameObject.activeSelf);
	}

	[Fact]
	public void PauseOverlayStopsTimeUntilBack()
	{
		PlayerHost player = Start("Main");
		Assert.Equal(1f, Time.timeScale);
		Run(player, "open UnusePanel");
		float time = Time.time;
		Run(player, "wait 0.5");
		// Opening UnusePanel sets the time scale to 0, so Time.time stops; its back button closes
		// the panel and time runs again.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(time, Time.time);
		Run(player, "click Canvas/UnusePanel/BackBtn");
		Assert.DoesNotContain("UnusePanel", Run(player, "screen"));
		Run(player, "wait 0.5");
		Assert.True(Time.time > time);
	}

	[Fact]
	public void RenderHooksBlitOnlyWhenTheyShouldAndShakesFollowTheCurve()
	{
		CameraMohu blur = new GameObject("Main Camera").AddComponent<CameraMohu>();
		blur.blurShader = Resources.Load<Shader>("Shaders/Blur");
		Frames(1);
		// OnRenderImage is private, so it is called through reflection with a null source and
		// destination.
		MethodInfo render = typeof(CameraMohu).GetMethod("OnRenderImage", BindingFlags.NonPublic | BindingFlags.Instance);
		int blits = Graphics.blitCount;
		blur._fSampleDist = 0.4f;
		render.Invoke(blur, new object[] { null, null });
		Assert.Equal(blits + 1, Graphics.blitCount);
		// A sample distance above 0 blits with the blur material, passing 0.4 and a strength of
		// 0.8; at 0 it blits with no material.
		Assert.Equal(0.4f, Graphics.lastBlitMaterial.GetFloat("_fSampleDist"));
		Assert.Equal(0.8f, Graphics.lastBlitMaterial.GetFloat("_fSampleStrength"));
		blur._fSampleDist = 0;
		render.Invoke(blur, new object[] { null, null });
		Assert.Equal(blits + 2, Graphics.blitCount);
		Assert.Null(Graphics.lastBlitMaterial);

		RenderShadowBehaviour hook = blur.gameObject.AddComponent<RenderShadowBehaviour>();
		// The shadow hook blits nothing until a RenderShadow with a texture is set, and then blits
		// once per post render.
		hook.SendMessage("OnPostRender");
		Assert.Equal(blits + 2, Graphics.blitCount);
		hook.SetRenderShadow(new RenderShadow { pShadowTexture = new RenderTexture(64, 64, 0) });
		hook.SendMessage("OnPostRender");
		Assert.Equal(blits + 3, Graphics.blitCount);

		// The curve rises to 1 at 0.05 s and falls to 0.5 at 0.09 s.
		AnimationCurve curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.05f, 1f), new Keyframe(0.09f, 0.5f));
		GameObject rig = new GameObject("CameraParent");
		CameraShake shake = rig.AddComponent<CameraShake>();
		CameraShakeAngle angle = rig.AddComponent<CameraShakeAngle>();
		Frames(1);
		shake.SetData(CameraShake.PlayType.Once, new Vector3(0, 2, 0), curve);
		angle.SetData(CameraShakeAngle.PlayType.Loop, new Vector3(10, 0, 0), curve);
		Frames(3);
		// Three frames in, both read their amplitude times 0.8: 2 gives 1.6 and 10 gives 8.
		Assert.Equal(1.6f, rig.transform.position.y, 3);
		Assert.Equal(8f, rig.transform.localEulerAngles.x, 3);
		Frames(10);
		// Ten frames later the Once shake reads 2 times 0.625 while the looping angle reads 8
		// again, and after Stop the angle holds at 8.
		Assert.Equal(1.25f, rig.transform.position.y, 3);
		Assert.Equal(8f, rig.transform.localEulerAngles.x, 3);
		angle.Stop();
		Frames(3);
		Assert.Equal(8f, rig.transform.localEulerAngles.x, 3);
	}

	[Fact]
	public void RotationGizmosDrawPathPointsAndNormals()
	{
		View<RotationGameNormal>("Prefabs/RotationBall/RotationGameNormal").SendMessage("OnDrawGizmos");
		string[] kinds = Gizmos.Recorded.Select(r => r.kind).ToArray();
		Assert.Equal(3, kinds.Count(k => k == "Sphere"));
		Assert.Equal(3, kinds.Count(k => k == "WireSphere"));
		// The normal view draws three spheres, three wire spheres and 2 + 2 + 3 lines, ending with
		// a normal from (5, 0, 10) straight down by 10.
		Assert.Equal(2 + 2 + 3, kinds.Count(k => k == "Line"));
		Gizmos.Record normal = Gizmos.Recorded.Last();
		Assert.Equal(new Vector3(5, 0, 10), normal.from);
		Assert.Equal(new Vector3(5, -10, 10), normal.to);

		Gizmos.Recorded.Clear();
		RotationGamePoints points = View<RotationGamePoints>("Prefabs/RotationBall/RotationGamePoints");
		points.transform.position = new Vector3(100, 0, 0);
		points.SendMessage("OnDrawGizmos");
		Assert.Equal(new[] { "Line", "Line", "Sphere", "Sphere", "Sphere" }, Gizmos.Recorded.Select(r => r.kind));
		// Moving the points object to x 100 leaves the drawn positions unchanged: the last sphere
		// is still at (5, 0, 10).
		Assert.Equal(new Vector3(5, 0, 10), Gizmos.Recorded.Last().from);
	}
}
