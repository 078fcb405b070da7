// The car game's tip dialog: a message and a confirm button that closes it.
using UnityEngine;

public class CMTipPanel : UIBoxBase
{
    private UIText mText;

    protected override void OnCreate()
    {
        mText = GetElement<UIText>("Text");
        GetElement<UIButton>("BtnConfirm").OnBindEventClick(OnButtonClick);
    }

    public void SetMessage(string message)
    {
        mText.SetText(message);
    }

    protected override void OnButtonClick(GameObject go)
    {
        Hide();
    }
}
