// The UI framework's button: pointer events call the bound handlers with the button's object.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIButton : UIElement, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// When true, a press also plays the shared down animation before the bound down handler runs.
    /// </summary>
    public bool NeedAnimate = true;

    private Action<GameObject> mOnClick;
    private Action<GameObject> mOnDown;
    private Action<GameObject> mOnUp;

    /// <summary>
    /// Binding replaces any earlier handler rather than adding to it; binding null turns that event
    /// off, since each pointer method checks for null.
    /// </summary>
    public void OnBindEventClick(Action<GameObject> action) { mOnClick = action; }

    public void OnBindEventDown(Action<GameObject> action) { mOnDown = action; }

    public void OnBindEventUp(Action<GameObject> action) { mOnUp = action; }

    /// <summary>
    /// Handlers get the button's GameObject rather than the event data.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (mOnClick != null)
            mOnClick(gameObject);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (NeedAnimate)
            MiscUIDOAnimation.BtnDownAnimation(gameObject);
        if (mOnDown != null)
            mOnDown(gameObject);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (mOnUp != null)
            mOnUp(gameObject);
    }

    // A null sprite (failed load) keeps the current one.
    public void SetSprit(Sprite sprite)
    {
        if (sprite != null)
            GetComponent<Image>().overrideSprite = sprite;
    }

    /// <summary>
    /// Creation goes through OnInit, so subclasses set themselves up by overriding it; its bool
    /// result is discarded here.
    /// </summary>
    protected override void OnCreate()
    {
        OnInit();
    }

    protected virtual bool OnInit()
    {
        return true;
    }

    public virtual void PlayShowAnimation() { }
}
