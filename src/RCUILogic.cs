using System.Collections.Generic;
using UnityEngine;

// The car game's UI hub, one object as RCUILogic.Instance and SingletonNoMono<RCUILogic>.Instance: panels, role manager, notifications, word filter, title.
public class RCUILogic : SingletonNoMono<RCUILogic>
{
    private List<IUpdateInfo> mListNotify = new List<IUpdateInfo>();
    private CMRoleManager mRoleManager;
    private string[] mWords;

    public CMMainPanel GetMainPanel()
    {
        return UIManager.Instance.CreateAndGetUIPage<CMMainPanel>();
    }

    public CMGamePanel GetGamePanel()
    {
        return UIManager.Instance.CreateAndGetUIPage<CMGamePanel>();
    }

    public CMRoleManager GetRoleManager()
    {
        if (mRoleManager == null)
        {
            mRoleManager = new CMRoleManager();
        }
        return mRoleManager;
    }

    public void RegisterNotify(IUpdateInfo info)
    {
        if (!mListNotify.Contains(info))
        {
            mListNotify.Add(info);
        }
    }

    public void UnregisterNotify(IUpdateInfo info)
    {
        mListNotify.Remove(info);
    }

    public void SetPlayerData(RCPlayerData pd)
    {
        foreach (var info in mListNotify.ToArray())
        {
            info.UpdatePlayerInfo(pd);
        }
    }

    // True when the text holds a word of Data/Txt/SensityWords (one a line).
    public bool SensityWords(string text)
    {
        if (mWords == null)
        {
            mWords = Resources.Load<TextAsset>("Data/Txt/SensityWords").text.Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        }
        return !string.IsNullOrEmpty(text) && System.Array.Exists(mWords, w => text.Contains(w));
    }

    // The player's title on the board (1 top three, 2 on the board, 3 below it); place is the board place.
    public int GetRank(out int place)
    {
        RCPlayerData.Instance.GetRankTop20(out place);
        return place <= 3 ? 1 : place <= GlobalInitValue.pMaxRankItem ? 2 : 3;
    }
}
