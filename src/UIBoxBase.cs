// The UI framework's panel: a UIElement under the canvas that comes to the front when shown.
using UnityEngine;

public class UIBoxBase : UIElement
{
    public override void Show()
    {
        transform.SetAsLastSibling();
        base.Show();
    }

    protected virtual void OnButtonClick(GameObject go) { }

    protected virtual void OnButtonDown(GameObject go) { }

    protected virtual void OnButtonUp(GameObject go) { }
}
