/*
 * Overlay that shows SystemCaller's about info and statement text, joined by a line break, each
 * time it is shown. Its close button hides it.
 */
using UnityEngine;

public class CMUIAbout : UIElement 
{
    private UIText mTxt;
    private UIButton mBtnClose;

    protected override void OnCreate()
    {
        mBtnClose = GetElement<UIButton>("Content/CloseContent/BtnClose");
        mBtnClose.OnBindEventClick(ButtonClick);

        mTxt = this.GetElement<UIText>("Content/Paper/Text");
    }

    protected override void OnShow()
    {
        base.OnShow();

        mTxt.SetText(SystemCaller.Instance.AboutInfo() + "\n" + SystemCaller.Instance.StateMent_Function());
    }

    private void ButtonClick(GameObject go)
    {
        if(go == mBtnClose.gameObject)
        {
            Hide();
        }
    }
}
