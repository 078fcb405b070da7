// The UGUI tween player: replays the tweeners on its object.
using UnityEngine;

namespace UGUI
{
    public class PlayTween : MonoBehaviour
    {
        public void Play(bool forward)
        {
            foreach (UITweenerBase tweener in GetComponents<UITweenerBase>())
            {
                tweener.ResetToBeginning();
                tweener.PlayForward();
            }
        }
    }
}
