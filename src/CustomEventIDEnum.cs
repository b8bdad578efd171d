/// <summary>
/// The string values, not the constant names, are what reach TalkingData as event IDs through
/// CustomEventModel.eventId. Changing a value starts a new event series in the reports, while a
/// constant can be renamed freely. Keep every value distinct, or two actions will be counted as one
/// event. Values ending in "(广告)" belong to the constants suffixed _AD. Because these are const,
/// each value is compiled into the code that uses it.
/// </summary>
public class CustomEventIDEnum
{
    /// <summary>
    /// 关卡_进入新手关
    /// </summary>
    public const string state_teachlevel_enter = "进入新手关";
    /// <summary>
    /// 关卡_完成新手关
    /// </summary>
    public const string state_teachlevel_finnish = "结束新手关";
    /// <summary>
    /// 签到_进入界面
    /// </summary>
    public const string state_sign_enter = "签到_进入界面";
    /// <summary>
    /// 签到_广告领取
    /// </summary>
    public const string btn_sign_AD = "签到_广告领取(广告)";
    /// <summary>
    /// 签到_普通领取
    /// </summary>
    public const string btn_sign_normal = "签到_普通领取";
    /// <summary>
    /// 签到_关闭
    /// </summary>
    public const string btn_sign_close = "签到_关闭";
    /// <summary>
    /// 幸运转盘_进入界面
    /// </summary>
    public const string state_lottery_enter = "转盘_进入界面";
    /// <summary>
    /// 幸运转盘_试试手气_免费
    /// </summary>
    public const string btn_lottery_yes = "转盘_试试手气_免费";
    /// <summary>
    /// 幸运转盘_试试手气_广告
    /// </summary>
    public const string btn_lottery_AD = "转盘_试试手气(广告)";
    /// <summary>
    /// 幸运转盘_关闭
    /// </summary>
    public const string btn_lottery_close = "转盘_关闭";
    /// <summary>
    /// 幸运转盘_恭喜获得_广告领取
    /// </summary>
    public const string btn_lottery_receive_AD = "转盘_恭喜获得_广告领取(广告)";
    /// <summary>
    /// 幸运转盘_恭喜获得_普通领取
    /// </summary>
    public const string btn_lottery_receive_normal = "转盘_恭喜获得_普通领取";
    /// <summary>
    /// 幸运转盘_恭喜获得_关闭
    /// </summary>
    public const string btn_lottery_receive_close = "转盘_恭喜获得_关闭";
    /// <summary>
    /// 每日任务_进入界面
    /// </summary>
    public const string state_daily_enter = "日常_进入界面";
    /// <summary>
    /// 每日任务_关闭
    /// </summary>
    public const string btn_daily_close = "日常_关闭";
    /// <summary>
    /// 每日任务_前往
    /// </summary>
    public const string btn_daily_go = "日常_前往";
    /// <summary>
    /// 每日任务_领取
    /// </summary>
    public const string btn_daily_receive = "日常_领取";
    /// <summary>
    /// 每日任务_全部领取广告
    /// </summary>
    public const string btn_daily_receiveAll_AD = "日常_全部领取(广告)";
    /// <summary>
    /// 每日任务_领取_广告
    /// </summary>
    public const string btn_daily_receive_AD = "日常_广告领取(广告)";
    /// <summary>
    /// 关卡_结算_普通领取
    /// </summary>
    public const string btn_award_receive_normal = "关卡_结算_普通领取";
    /// <summary>
    /// 关卡_结算_广告领取
    /// </summary>
    public const string btn_award_receive_AD = "关卡_结算_广告领取(广告)";
    /// <summary>
    /// 关卡_失败_广告复活
    /// </summary>
    public const string btn_lose_AD = "关卡_失败_广告复活(广告)";
    /// <summary>
    /// 成就_进入界面
    /// </summary>
    public const string state_achieve_enter = "成就_进入界面";
    /// <summary>
    /// 成就_关闭
    /// </summary>
    public const string btn_achieve_close = "成就_关闭";
    /// <summary>
    /// 成就_领取
    /// </summary>
    public const string btn_achieve_receive = "成就_领取";
    /// <summary>
    /// 成就_前往
    /// </summary>
    public const string btn_achieve_go = "成就_前往";
    /// <summary>
    /// 成就_广告全部领取
    /// </summary>
    public const string btn_achieve_receive_AD = "成就_广告全部领取(广告)";
    /// <summary>
    /// 挂机收益_点击领取
    /// </summary>
    public const string btn_awaitAward_yes = "挂机收益_点击领取";
    /// <summary>
    /// 挂机收益_进入界面
    /// </summary>
    public const string state_awaitAward_enter = "挂机收益_进入界面";
    /// <summary>
    /// 挂机收益_普通领取
    /// </summary>
    public const string btn_awaitAward_receive = "挂机收益_恭喜获得_普通领取";
    /// <summary>
    /// 挂机收益_广告领取
    /// </summary>
    public const string btn_awaitAward_receive_AD = "挂机收益_恭喜获得_广告领取(广告)";
    /// <summary>
    /// 挂机收益_关闭
    /// </summary>
    public const string btn_awaitAward_close = "挂机收益_关闭";
    /// <summary>
    /// 兑换界面_进入
    /// </summary>
    public const string state_DiaToGold_enter = "兑换_购买金币界面";
    /// <summary>
    /// 兑换界面_确认
    /// </summary>
    public const string state_DiaToGold_yes = "兑换_购买金币_确认";
    /// <summary>
    /// 兑换界面_进入
    /// </summary>
    public const string state_DiaToPower_enter = "兑换_购买体力界面";
    /// <summary>
    /// 兑换界面_确认 
    /// </summary>
    public const string state_DiaToPower_yes = "兑换_购买体力_确认";
    /// <summary>
    /// 针筒等级_免费次数
    /// </summary>
    public const string state_gunlevel = "强化_针筒等级_免费机会";
    /// <summary>
    /// 针筒等级_广告升级
    /// </summary>
    public const string btn_gunlevel_AD = "强化_针筒等级_广告升级(广告)";
    /// <summary>
    /// 大招等级_免费次数
    /// </summary>
    public const string state_ultlevel = "强化_大招等级_免费机会";
    /// <summary>
    /// 大招等级_广告升级
    /// </summary>
    public const string btn_ultlevel_AD = "强化_大招等级_广告升级(广告)";
    /// <summary>
    /// 挂机等级_免费次数
    /// </summary>
    public const string state_awaitlevel = "强化_挂机等级_免费机会";
    /// <summary>
    /// 挂机等级_广告升级
    /// </summary>
    public const string btn_awaitlevel_AD = "强化_挂机等级_广告升级(广告)";

    /// <summary>
    /// 养成_针筒升级_免费升级(等级分布)
    /// </summary>
    public const string state_developGun = "养成_针筒升级等级分布";
    /// <summary>
    /// 养成_大招升级_免费升级(等级分布)
    /// </summary>
    public const string state_developUlt = "养成_大招升级等级分布";
    /// <summary>
    /// 养成_挂机升级_免费升级(等级分布)
    /// </summary>
    public const string state_developAwait = "养成_收益升级等级分布";
}
