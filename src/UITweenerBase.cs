// The UGUI tweener: moves nothing, but runs factor from 0 to 1 over duration while enabled.
using UnityEngine;

namespace UGUI
{
    public class UITweenerBase : MonoBehaviour
    {
        public float duration = 1f;
        public float factor;

        public void ResetToBeginning()
        {
            factor = 0f;
        }

        public void PlayForward()
        {
            enabled = true;
        }

        void Update()
        {
            factor = duration > 0f ? System.Math.Min(1f, factor + Time.deltaTime / duration) : 1f;
            if (factor >= 1f)
                enabled = false;
        }
    }
}
