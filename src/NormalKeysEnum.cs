/// <summary>
/// 需要存储的键
/// </summary>
public enum NormalKeysEnum
{
    //内部
    OnInit = -1,
    // 正常包括索引起量
    CurLevel =0,//当前回合Id

    Gold=1,//当前拥有金币
    Jewel =2,//当前拥有钻石

    NeedleLevel = 3,//哪个级别子弹
    EnergirLevel = 4,  //能量级别
    CoinLevel = 5,//金币收益级别

    LastOnlineTime = 6,//上次在线时间

    LastGetAwardTime = 7,//上次领取奖励时间

    CurrentUseNeedleId = 8,//当前使用的炮弹外观Id

    SoundStatus = 9,//音量开关状态 

    MusicStatus = 10,//音乐开关状态
    ShakeStatus = 11,//震动开关状态

    SignDay = 12,//签到天数

    TaskInfo = 13,//当前任务信息

    AchInfo = 14,//当前成就

    FreeTurnTable = 15, //是否免费转盘

    Cups = 16,//奖杯数

    PreTime = 17,//上一次退出时间

    Power = 18,//当前体力

    GuideIsOver = 19,//是否通过新手指引

    /// <summary>
    /// Keys run from 0 to 20 with no gaps; add new keys after this one so no existing number
    /// changes.
    /// </summary>
    PowerTime = 20, //体力恢复时间
}
