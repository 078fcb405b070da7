// The UI framework's raw image element: wraps the RawImage on its object.
using UnityEngine;
using UnityEngine.UI;

public class UIRawImage : UIElement
{
    public RectTransform rectTransform
    {
        get { return GetComponent<RectTransform>(); }
    }

    public void SetTexture(RenderTexture texture)
    {
        GetComponent<RawImage>().texture = texture;
    }
}
