/// <summary>
/// 账户DC数据模型
///玩家账户信息
/// 玩家账号是游戏中用于唯一标识一个用户的身份标识，这里系统强烈推荐自定义账户ID才能确保统计的正确性，如果确实没有账户系统不推荐使用设备ID，因为设备ID统计会有明显的失真，设备id统计数会比真实的账户数大（因为一个账户可以在多个设备上登陆），并且不利于反映玩家在特定场景下的进入退出轨迹。
/// 在进入游戏开始使用时首先设置账户，并在玩家账号数据发生变动时更新设置
/// </summary>
public class AccountModel : BaseTalkingDataModel
{
    /// <summary>
    /// Only accountId has an initializer, so it starts as an empty string while the other reference
    /// fields start null.
    /// </summary>
    public string accountId = ""; //账户id
    public string accountName;
    public AccountType accountType;
    public int Level;
    public Gender gender;
    public int age;
    public string gameServer;
}
/// <summary>
/// 数据来源模型
///用于存储所有获取金币途径
/// </summary>
public class AllSourcesEnum
{
    /// <summary>
    /// Constants rather than an enum, so each source can be passed on directly as text; the entries
    /// suffixed AD carry their own label for the ad-rewarded grant of the same source.
    /// </summary>
    public const string sign = "签到"; 
    public const string signAD = "广告——签到";
    public const string dailyTask = "每日任务";
    public const string achievement = "成就奖励";
    public const string turnTable = "每日转盘";
    public const string turnTableAD = "广告——每日转盘";
    public const string passLevel = "通关奖励";
    public const string passLevelAD = "广告——通关奖励";
    public const string unlockNewEmit = "解锁新喷射器奖励";
    public const string upRoleLevel = "升级奖励";
    public const string upRoleLevelAD = "广告——升级奖励";
}
/// <summary>
/// TalkingData数据模型基类
/// TD事件分为自定义事件、账户模块数据统计、任务、关卡进度、道具、虚拟币交易、交易数据和性能分析数据等8种类型。
/// </summary>
public class BaseTalkingDataModel
{
}
