/*
 * Answers tutorial-progress questions from saved data through one shared, lazily created instance.
 * The chapter checks read the first two entries of DataCenter's PassData.PassInfo, and the other
 * checks read flags in PlayerData. IsAllFinished re-reads the player flag and caches it in
 * mIsAllFinish, which IsAllFinish and IsShowInGameItem use. So it must run, or the setter must be
 * called, before those give a current answer. The gesture fields are plain public state that this
 * class only stores.
 */
using UnityEngine;
using UnityEngine.UI;

public class DLGuideManager : SystemBase
{
    // 控制器实例
    private static object mLock = new object();
    private static DLGuideManager mInstance = null;
    public static DLGuideManager Instance
    {
        get
        {
            // The lock is taken on every read, so concurrent first reads still create a single
            // instance.
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new DLGuideManager();
                }
                return mInstance;
            }
        }
    }
    /// <summary>
    /// 引导是否全部完成
    /// </summary>
    private bool mIsAllFinish;
    public bool IsAllFinish
    {
        get
        {
            return mIsAllFinish;
        }
        set
        {
            mIsAllFinish = value;
        }
    }
    /// <summary>
    /// 指明玩家当前处于哪个章节
    /// </summary>
    private bool mIsInSectionTwo;
    public bool IsInSectionTwo
    {
        get
        {
            return mIsInSectionTwo;
        }
        set
        {
            mIsInSectionTwo = value;
        }
    }

    /// <summary>
    /// 标记玩家是否处于手势引导命中状态
    /// </summary>
    public bool IsInGestureGuide = false;
    /// <summary>
    /// 标记手势引导中屏幕中应该显示什么手势
    /// </summary>
    public EGestureType GuideGesture;

    protected override void OnInit()
    {
        base.OnInit();
    }

    protected override void OnSystemUpdate(float deltaTime)
    {
        base.OnSystemUpdate(deltaTime);
    }

    /// <summary>
    /// 第一章进度不大于0时返回true
    /// </summary>
    /// <returns></returns>
    public bool FirstInGame()
    {
        PassDataHandle data = DataCenter.Instance.PassData;

        // FirstInGame and SectionOneFinish are exact opposites on this value: 0 or any negative
        // counts as not started, and 3 counts as finished.
        if (data.PassInfo[0] <= 0)
        {
            return true;
        }
        return false;
    }

    public bool SectionOneFinish()
    {
        PassDataHandle data = DataCenter.Instance.PassData;

        if (data.PassInfo[0] > 0)
        {
            return true;
        }
        return false;
    }

    public bool SectionTwoFinish()
    {
        PassDataHandle data = DataCenter.Instance.PassData;

        // Reading index 1 needs PassInfo to hold at least two entries.
        if (data.PassInfo[1] > 0)
        {
            return true;
        }
        return false;
    }

    // 判断引导是不是已经完全结束
    public bool IsAllFinished()
    {
        PlayerData data = DataCenter.Instance.PlayerData;
        // Any positive FinishDLGuide counts as done, and the result is stored so later reads of
        // IsAllFinish match it.
        if (data.FinishDLGuide > 0)
        {
            mIsAllFinish = true;
            return mIsAllFinish;
        }
        mIsAllFinish = false;
        return mIsAllFinish;
    }

    // 判断玩家是否已经完成了跳转菜单
    public bool IsFinishJumpMenu()
    {
        PlayerData data = DataCenter.Instance.PlayerData;
        if (data.FinishJumpMenu > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 引导全部完成且第二章已通过时返回true
    /// </summary>
    /// <returns></returns>
    public bool IsShowInGameItem()
    {
        // This reads the cached flag rather than calling IsAllFinished. With the flag still at its
        // default false, it returns false even when PassInfo[1] is 2.
        if (mIsAllFinish && SectionTwoFinish())
        {
            return true;
        }

        return false;
    }
}
