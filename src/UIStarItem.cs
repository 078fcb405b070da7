/*
 * Represents a star image that replays every tweener on itself from the start each time its show
 * animation is played.
 */
using UGUI;
using UnityEngine;
using UnityEngine.UI;

public class UIStarItem : UIImage
{

    private UITweenerBase[] tweeners;
    protected override void OnCreate()
    {
        base.OnCreate();
        tweeners = GetComponents<UITweenerBase>();
    }
    public override void PlayShowAnimation()
    {
        base.PlayShowAnimation();

        // Turning the object off and on again fires OnDisable and OnEnable on its components
        // before each tweener is reset and played forward.
        this.gameObject.SetActive(false);
        this.gameObject.SetActive(true);
        if (tweeners.Length > 0)
        {
            foreach(var item in tweeners)
            {
                item.ResetToBeginning();
                item.PlayForward();
            }
        }
    }
}
