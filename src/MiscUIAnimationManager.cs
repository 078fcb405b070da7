/*
 * Lazily created singleton that starts UI particle effects and gives each one an increasing id.
 * Each effect stays in a list until StopEffect is called with its id, which destroys its object
 * and drops the entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class MiscUIAnimationManager : SystemBase
{
    private static  object mLock = new object();
    private static  MiscUIAnimationManager mInstance = null;
    private int mIdCount;
    private List<MiscUIAnimation> mMiscUIAnimationObjList = new List<MiscUIAnimation>();

    public static MiscUIAnimationManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new MiscUIAnimationManager();
                }

                return mInstance;
            }
        }
    }

    public EffectSometing PlayEffect(Transform tf,string Path, Vector3 v3, UIBoxBase uiBoxBase = null, bool Loop = false, bool canveSpe = false)
    {
        MiscUIAnimation mUIAnima = new MiscUIAnimation();

        // The counter is pre-incremented, so the first effect gets id 1 and the returned EffectID
        // matches the id passed to EffectPlay.
        ParticleSystem pSystem = mUIAnima.EffectPlay(tf, Path, v3, uiBoxBase, ++mIdCount, Loop, canveSpe);

        mMiscUIAnimationObjList.Add(mUIAnima);
        return new EffectSometing() { EffectID = mIdCount, pSystem = pSystem };
    }

    public void StopEffect(int id)
    {
        for (int i = 0; i < mMiscUIAnimationObjList.Count; i++)
        {
            // The search stops at the first match, and an unknown id leaves the list unchanged. An
            // entry whose effect object is null is still removed.
            if (mMiscUIAnimationObjList[i].pId == id)
            {
                if(mMiscUIAnimationObjList[i].pEffectObject != null)
                {
                    GameObject.Destroy(mMiscUIAnimationObjList[i].pEffectObject);
                }
                
                mMiscUIAnimationObjList.RemoveAt(i);
                break;
            }
        }
    }
}
