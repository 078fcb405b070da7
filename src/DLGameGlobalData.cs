/// <summary>
/// Unlike the table records, this is a single shared instance, so every value is global tuning
/// rather than a per-row setting.
/// </summary>
public class DLGameGlobalData : SingletonNoMono<DLGameGlobalData>
{
    /// <summary>
    /// 磁铁道具范围
    /// </summary>
    public int magnetPropRadius { get; set; }
    /// <summary>
    /// The only float among the reborn timings; the int fields beside it may use other units.
    /// </summary>
    public float rebornUISliderTime { get; set; }
    public int openRebornUITm { get; set; }
    public int hpRowMax { get; set; }
    public int reBornToFailure { get; set; }
    public int freeRebornTime { get; set; }

    public string skillPropAddString { get; set; }

    public int gameSkillStyle { get; set; }

    /// <summary>
    /// 初始能量值
    /// </summary>
    public int energyStartValue { get; set; }
    /// <summary>
    /// 通关的能量消耗
    /// </summary>
    public int energyPassConsume { get; set; }
    /// <summary>
    /// 能量恢复，每次回复时间,秒
    /// </summary>
    public int energyEachRecoverTime { get; set; }
    /// <summary>
    /// 最大回复时间
    /// </summary>
    public int energyMaxRecoverTime { get; set; }
    /// <summary>
    /// 0恢复时间
    /// </summary>
    public int energyZeroRecoverTime { get; set; }
    /// <summary>
    /// 护盾道具消耗id
    /// </summary>
    public int shieldconsumeid { get; set; }
    /// <summary>
    /// 护盾道具消耗数量
    /// </summary>
    public int shieldconsumecount { get; set; }
    public int shieldPropCD { get; set; }
    /// <summary>
    /// 磁铁道具消耗Id
    /// </summary>
    public int magentconsumeid { get; set; }
    /// <summary>
    /// 磁铁道具消耗数量
    /// </summary>
    public int magentconsumecount { get; set; }
    public int magentPropCD { get; set; }
    /// <summary>
    /// 冲刺道具消耗id
    /// </summary>
    public int sprintconsumeid { get; set; }
    /// <summary>
    /// 冲刺道具消耗数量
    /// </summary>
    public int sprintconsumecount { get; set; }
    public int sprintPropCd { get; set; }
    public int XLPackageID { get; set; }
    public int KWLPackageID { get; set; }

    /// <summary>
    /// 每次复活扣除道具配置
    /// </summary>
    public string rebornCostInfo { get; set; }

    /// <summary>
    /// 最大兑换量
    /// </summary>
    public string maxRMBtoexchange { get; set; }
    /// <summary>
    /// 能量消耗，金蛋
    /// </summary>
    public string eggDroptimes { get; set; }

    /// <summary>
    /// 布袋菜出现隐藏时间
    /// </summary>
    public int getPropPanel_hideTime { get; set; }

    public int gameToUI { get; set; }
    #region 礼包和界面ID
    /// <summary>
    /// 失败界面礼包
    /// </summary>
    public int useFailurePackage { get; set; }
    /// <summary>
    /// 选关界面礼包
    /// </summary>
    public int useSelectBeforePackage { get; set; }
    /// <summary>
    /// 游戏内展现礼包
    /// </summary>
    public int showfreePackageGet { get; set; }
    /// <summary>
    /// 主界面礼包
    /// </summary>
    public int useMainPackage { get; set; }
    /// <summary>
    /// 游戏内购买界面礼包
    /// </summary>
    public int useGameInsidePackage { get; set; }
    /// <summary>
    /// 胜利界面礼包
    /// </summary>
    public int useVictoryPackage { get; set; }
    #endregion
    #region 推送
    /// <summary>
    /// 第1个角色推送提示(幽灵)
    /// </summary>
    public int pushFirstRole { get; set; }
    /// <summary>
    /// 第2个角色推送提示（水枪）
    /// </summary>
    public int pushSecondRole { get; set; }
    /// <summary>
    /// 第3个角色推送提示（狼人）
    /// </summary>
    public int pushThirdRole { get; set; }
    /// <summary>
    /// 第4个角色推送提示（JK）
    /// </summary>
    public int pushFourthRole { get; set; }
    /// <summary>
    /// 第5个角色推送提示（僵尸）
    /// </summary>
    public int pushFifthRole { get; set; }
    /// <summary>
    /// 第6个角色推送提示（loli）
    /// </summary>
    public int pushSixthRole { get; set; }
    #endregion
    #region 新手礼包和弹窗弹出
    /// <summary>
    /// Each list holds the package ids for that popup, so its order may set the order they are
    /// offered in.
    /// </summary>
    public System.Collections.Generic.List<int> picturePanel_package { get; set; }
    public System.Collections.Generic.List<int> passSelectPanel_package { get; set; }
    public System.Collections.Generic.List<int> exitPanel_package { get; set; }
    #endregion

    #region 中宣部一区累计发放体力
    public int BTowngold { get; set; }

    public int BTowndiamond { get; set; }

    public int BTownenergy { get; set; }


    public int BTownmagnet { get; set; }


    public int BTownshield { get; set; }


    public int BTownsprint { get; set; }


    public int BTownfreereborn { get; set; }
    #endregion
    #region 运营活动
    public int dl1ActivityDiamond { get; set; }
    #endregion
    #region 游戏任务
    /// <summary>
    /// Float seconds, as opposed to the integer timings elsewhere in this class.
    /// </summary>
    public float taskGameStartTime { get; set; }
    public float taskGameIntervalTime { get; set; }
    #endregion

    #region 下跳
    public int roadControlObcarPram { get; set; }

    public int roadStartGASStation { get; set; }

    public int roadCycleGASStation { get; set; }

    public int roadFrontGASStation { get; set; }
    #endregion
    #region 中宣平台同时播放声音修改
    public int autoBgMusic { get; set; }
    public int autoBgMusicCount { get; set; }
    #endregion


    /// <summary>
    /// 3连击积分
    /// </summary>
    public int LevelA { get; set; }

    /// <summary>
    /// 5连击积分
    /// </summary>
    public int LevelB { get; set; }

    /// <summary>
    /// 每次通关前线给金币
    /// </summary>
    public int GoldSettlement { get; set; }

    /// <summary>
    /// 任务时表情切换间隔时间
    /// </summary>
    public float ChangePanelTime { get; set; }

    /// <summary>
    /// 最大叠加层数
    /// </summary>
    public int MaxGrowLevel { get; set; }

    /// <summary>
    /// 速度加快的最大值
    /// </summary>
    public int MaxSegLevel { get; set; }

    /// <summary>
    ///  关卡开始时的血量
    /// </summary>
    public int LevelStartHp { get; set; }

    /// <summary>
    /// 加到OBcar身上的速度
    /// </summary>
    public float OBcarSpeedMul { get; set; }
}
