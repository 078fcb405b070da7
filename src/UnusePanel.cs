/*
 * Acts as a modal panel that pauses the game through TimeManager while shown and resumes it on
 * hide; its BackBtn closes it.
 */
using UnityEngine;
using UnityEngine.UI;


public class UnusePanel : UIBoxBase
{
    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("BackBtn").OnBindEventClick(ButtonClick);
    }

    protected override void OnShow()
    {
        base.OnShow();

        TimeManager.Instance.GamePause();
    }
    protected override void OnHide()
    {
        base.OnHide();

        TimeManager.Instance.GameResume();
    }
    void ButtonClick(GameObject go)
    {
        // The check is on the object's name, so only a clicked object named "BackBtn" hides the
        // panel.
        if (go.name.Equals("BackBtn"))
        {
            Hide();
        }
    }
}
