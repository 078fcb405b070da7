/*
 * Shows an about panel whose two texts are refilled from SystemCaller each time it is shown, so
 * changed text appears without recreating the panel. Its Close button hides it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class DLAboutUSPanel : UIBoxBase
{
    UIText AboutInfo;
    UIText StateMents;

    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("Close").OnBindEventClick(ButtonClick);
        AboutInfo = GetElement<UIText>("GameInfoList/AbouInfo");
        StateMents = GetElement<UIText>("GameInfoList/StateMents");
    }

    protected override void OnShow()
    {
        base.OnShow();
        ShowInfo();

    }
    public void ShowInfo()
    {
        AboutInfo.SetText(SingletonNoMono<SystemCaller>.Instance.AboutInfo());
        StateMents.SetText(SingletonNoMono<SystemCaller>.Instance.StateMent_Function());
    }

    /// <summary>
    /// Checks the clicked object's name, so any other object bound to this handler is ignored.
    /// </summary>
    public void ButtonClick(GameObject go)
    {
        if (go.name.Equals("Close"))
        {
            Hide();
        }
    }
}
