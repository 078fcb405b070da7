// The UI framework's image element: wraps the Image on its object.
using UnityEngine;
using UnityEngine.UI;

public class UIImage : UIElement
{
    public Image image
    {
        get { return GetComponent<Image>(); }
    }

    public RectTransform rectTransform
    {
        get { return GetComponent<RectTransform>(); }
    }

    public Transform Root
    {
        get { return transform; }
    }

    // A null sprite (failed load) keeps the current one.
    public void SetSprit(Sprite sprite)
    {
        if (sprite != null)
            image.overrideSprite = sprite;
    }

    public virtual void PlayShowAnimation() { }
}
