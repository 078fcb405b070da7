/*
 * A button that shows an icon on a child image over a background whose sprite depends on a mode.
 * OnCreate caches both Image components and logs missing ones; Refresh uses them, so it must run
 * after OnCreate.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using JsonFx.Json;
using Gamedata;

public class UIButtonDot : UIButton
{
    const string ImgName = "Img";

    public Transform ChildImg;
    public Image ImgSpirte;
    public Image BGSprite;

    public UIButtonDotMode ButtonMode { get; set; }

    protected override void OnCreate()
    {
        base.OnCreate();

        // Find searches only direct children by name, so the icon must be an immediate child
        // called "Img".
        ChildImg = this.transform.Find(ImgName);

        BGSprite = GetComponent<Image>();

        if (null == ChildImg)
            Debug.LogError("UIImageDot Havn't Img Name");

        ImgSpirte = null != ChildImg ? ChildImg.GetComponent(typeof(Image)) as Image : null;

        if (null == ImgSpirte)
            Debug.LogError("UIImageDot Havn't Image Component");
    }

    protected override bool OnInit()
    {
        return base.OnInit();
    }

    public override void PlayShowAnimation()
    {
        base.PlayShowAnimation();
    }

    public void Refresh(string str_path, UIButtonDotMode mode = UIButtonDotMode.Using)
    {
        ButtonMode = mode;
        Sprite sprite = ObjectLoader.GetSpriteBySpriteHolder(str_path);
        // If the sprite fails to load, the previous icon stays.
        if (null != ChildImg && null != ImgSpirte && null != sprite)
        {
            ImgSpirte.overrideSprite = sprite;
        }

        // Every mode other than Get, including the default Using, gets the blue background.
        if (UIButtonDotMode.Get == mode)
        {
            BGSprite.overrideSprite = ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/btnBgYellow");
        }
        else
        {
            BGSprite.overrideSprite = ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/btnBgBlue");
        }

    }

}
