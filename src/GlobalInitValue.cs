using UnityEngine;

public sealed class GlobalInitValue
{
    /// <summary>
    /// All members are static; an instance carries no state.
    /// </summary>
    public GlobalInitValue()
    { }

    /// <summary>
    /// 玩家初始转生等级
    /// </summary>
    public static int pReborn = 1;
    /// <summary>
    /// 玩家初始金币
    /// </summary>
    public static int pBTMoney = 9000000;
    /// <summary>
    /// 玩家初始宝石
    /// </summary>
    public static int pCoin = 200;
    /// <summary>
    /// 玩家初始体力
    /// </summary>
    public static int pPhy = 30;
    /// <summary>
    /// 玩家最高等级数据开始下标
    /// </summary>
    public static int pMaxLevelDataIndex = 30;
    /// <summary>
    /// 玩家无限关卡最高排行榜开始积分
    /// </summary>
    public static int pMaxRankTopScore = 90000;
    /// <summary>
    /// 玩家无限关卡最高排行榜最大下飘积分
    /// </summary>
    public static int pMaxRankScore = 60000;
    /// <summary>
    /// 玩家无限关卡积分小于该值时不能排排行榜，自动淘汰
    /// </summary>
    public static int pMinRankScore = 20000;
    /// <summary>
    /// 玩家无限关卡最高排行榜最大排名道具
    /// </summary>
    public static int pMaxRankItem = 20;
    /// <summary>
    /// 无限关卡最高排行榜玩家获胜奖励积分
    /// </summary>
    public static int[] pWinLevelExp = new int[] { 10, 100, 1000, 10000, 20000 };
    /// <summary>
    /// 玩家无限关卡最高排行榜等级积分
    /// </summary>
    public static int[] pLevelRankNeedExp = new int[] { 10, 300, 5000, 70000, 200000 };
    /// <summary>
    /// 玩家无限关卡最高排行榜玩家靠前排名奖励
    /// </summary>
    public static string[] pEndlessRankUpAward = new string[] { "20005:20", "20005:10", "20005:5", "20005:2", "20004:200", "20004:100", "20004:50", "20004:30", "20004:25", "20004:20" };
}
