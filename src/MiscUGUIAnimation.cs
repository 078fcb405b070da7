/*
 * Small UI animation helpers, plus MBBlackPanel, which leaves the ball game by restoring normal
 * time, releasing scene sections and loading the Empty scene.
 */
using UnityEngine;
using System.Collections;
using UGUI;
using DG.Tweening;

public class MiscUGUIAnimation
{
    private PlayTween playTween;

    public void BossHpShake(GameObject go)
    {
        playTween = go.GetComponent(typeof(PlayTween)) as PlayTween;
        playTween.Play(true);
    }
}

public class MiscUIDOAnimation
{
    private static string BtnId;
    public static void BtnDownAnimation(GameObject go)
    {
        // All button presses share one static id. When any of these tweens completes, KillTween
        // also stops any others still running under that id.
        BtnId = "1001";
        go.transform.localScale = new Vector3(0.7f, 0.7f);
        go.transform.DOScale(Vector3.one,0.1f).SetId(BtnId).OnComplete(KillTween);
    }
    private static void KillTween()
    {
        DOTween.Kill(BtnId);
    }
}

public class MBBlackPanel : UIBoxBase
{
     
    protected override void OnCreate()
    {
        base.OnCreate();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void Show()
    {
        base.Show();
        // The time scale is reset because the pause panel sets it to 0, and that value carries
        // into the next scene.
        Time.timeScale = 1.0f;
        StartCoroutine(ReleaseAndLoad());

        
    }

    IEnumerator ReleaseAndLoad()
    {
        // Waits one frame before releasing the sections and loading the scene.
        yield return 0;
        SceneSectionManager.Instance.Release();
        
       
        Application.LoadLevel("Empty");
    }
}
