using System;
using System.Collections.Generic;

// The car game's save: items, cars, roles, the three modes' unlock, rank and exp, the board profile and the switches.
[Serializable]
public class RCPlayerData : LocalDataBase<RCPlayerData>
{
    private const int START_ROLE = 4001;

    private static RCPlayerData mInstance;
    public static RCPlayerData Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new RCPlayerData();
                mInstance.Load();
            }
            return mInstance;
        }
    }

    public List<int> pPropIds = new List<int> { 20004, 20005, 20006 };
    public List<int> pPropNums = new List<int> { GlobalInitValue.pBTMoney, GlobalInitValue.pCoin, GlobalInitValue.pPhy };
    public int pInGameCarName = SingletonNoMono<MainSceneDef>.Instance.pCarName[0];
    public List<CMCarBase> pCars = new List<CMCarBase> { new CMCarBase { pId = SingletonNoMono<MainSceneDef>.Instance.pCarName[0] } };
    public int pInGameModelName = START_ROLE;
    public List<int> pRoleUnlock = new List<int> { START_ROLE };
    public List<int> pLevelUnLock = new List<int> { 1 };
    public List<int> pLevelRank = new List<int> { 1, 1, 1 };
    public List<int> pLevelExp = new List<int> { 0, 0, 0 };
    public int pCurSelectLevel;
    public int pCurUniqueLevelID;
    public string pRecordUniqueDegree = string.Empty;
    public int pBestEndlessDis;
    public bool pIsFinishGuide;
    public bool pIsFirstRankEditor;
    public string pRankHead = string.Empty;
    public string pRankName = string.Empty;
    public bool pIsMusic = true;
    public bool pIsSound = true;
    public List<int> pShopBought = new List<int>();
    public string pResetDay = string.Empty;
    public List<int> pDayInfo = new List<int>();

    public override void Save()
    {
        base.Save();
        RCUILogic.Instance.SetPlayerData(this);
    }

    public int GetPropNum(int id)
    {
        int i = pPropIds.IndexOf(id);
        return i < 0 ? 0 : pPropNums[i];
    }

    public void AddAll(int id, int num)
    {
        int i = pPropIds.IndexOf(id);
        if (i < 0)
        {
            pPropIds.Add(id);
            pPropNums.Add(num);
        }
        else
        {
            pPropNums[i] += num;
        }
    }

    // Takes num of the item when there are that many; says whether it did.
    public bool IsPropEnough(int id, int num)
    {
        if (GetPropNum(id) < num)
        {
            return false;
        }
        AddAll(id, -num);
        return true;
    }

    public bool GetUnLockCar(int id)
    {
        return pCars.Exists(c => c.pId == id);
    }

    public void SetUnLockCar(int id)
    {
        if (!GetUnLockCar(id))
        {
            pCars.Add(new CMCarBase { pId = id });
        }
    }

    // The saved record of an unlocked car, a blank one for a locked car.
    public CMCarBase GetCMCarBase(int id)
    {
        return pCars.Find(c => c.pId == id) ?? new CMCarBase { pId = id };
    }

    public void SetCMCarBase(CMCarBase info)
    {
        int i = pCars.FindIndex(c => c.pId == info.pId);
        if (i < 0)
        {
            pCars.Add(info);
        }
        else
        {
            pCars[i] = info;
        }
    }

    // A role is unlocked by the save's list or by an owned car of that role.
    public bool GetRoleUnlock(int roleId)
    {
        return pRoleUnlock.Contains(roleId) || pCars.Exists(c => ConfigDataT<CMCarData>.dataMap[c.pId].pRoleId == roleId);
    }

    public bool GetUniqueLevelUnLock(int mode)
    {
        return pLevelUnLock.Contains(mode);
    }

    // A race's end opens the next mode: mode 2 after a mode-1 place in the top 3, mode 3 after a filled fruit meter in mode 2.
    public void SetUniqueLevelUnLock(int mode, int place, bool isFruitFull)
    {
        int open = (mode == 1 && place <= 3) ? 2 : (mode == 2 && isFruitFull) ? 3 : 0;
        if (open > 0 && !pLevelUnLock.Contains(open))
        {
            pLevelUnLock.Add(open);
        }
    }

    public int GetUniqueLevelRank(int mode)
    {
        return pLevelRank[mode - 1];
    }

    public int GetUniqueLevelExp(int mode)
    {
        return pLevelExp[mode - 1];
    }

    public void SetUniqueLevelExpByExp(int mode, int exp)
    {
        int[] need = GlobalInitValue.pLevelRankNeedExp;
        int rank = pLevelRank[mode - 1];
        exp += pLevelExp[mode - 1];
        while (rank < need.Length && exp >= need[rank - 1])
        {
            exp -= need[rank - 1];
            rank++;
        }
        pLevelRank[mode - 1] = rank;
        pLevelExp[mode - 1] = exp;
    }

    public int GetShopLimit(int shopId)
    {
        return pShopBought.FindAll(id => id == shopId).Count;
    }

    public void SetResetInfo(EGlobalResetDayInfo type, int num)
    {
        string today = DateTime.Now.ToString("yyyyMMdd");
        if (pResetDay != today)
        {
            pResetDay = today;
            pDayInfo.Clear();
        }
        while (pDayInfo.Count <= (int)type)
        {
            pDayInfo.Add(0);
        }
        pDayInfo[(int)type] += num;
    }

    // The length of the road the track built for the current race.
    public float GetRoadLength()
    {
        return SceneSectionManager.Instance.GetLevelLength();
    }

    // The endless board: pMaxRankItem rows best first, names by CMRankInfoData id, the player under -1; place is the player's.
    public Dictionary<int, string> GetRankTop20(out int place)
    {
        int max = GlobalInitValue.pMaxRankItem;
        var rows = new List<KeyValuePair<int, int>>();
        foreach (int id in ConfigDataT<CMRankInfoData>.dataMap.Keys)
        {
            if (rows.Count == max)
            {
                break;
            }
            rows.Add(new KeyValuePair<int, int>(id, GlobalInitValue.pMaxRankTopScore - rows.Count * GlobalInitValue.pMaxRankScore / max));
        }
        place = int.MaxValue;
        if (pBestEndlessDis >= GlobalInitValue.pMinRankScore)
        {
            place = rows.FindAll(r => r.Value > pBestEndlessDis).Count + 1;
            rows.Insert(place - 1, new KeyValuePair<int, int>(-1, pBestEndlessDis));
        }
        string day = DateTime.Now.ToString("yyyyMMdd");
        var dict = new Dictionary<int, string>();
        for (int i = 0; i < rows.Count && i < max; i++)
        {
            dict.Add(rows[i].Key, rows[i].Value + "|" + day);
        }
        return dict;
    }
}
