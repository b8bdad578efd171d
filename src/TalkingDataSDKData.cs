/// <summary>
/// None matches no case in ExcuteTalkingDataFun, so it does nothing.
/// </summary>
public enum ExcuteTypeEnum
{
    None,//默认
    Init,//初始化
    SetAccount,//参数设置
    OnRewrad,//游戏币奖励值
    OnPurchase,//购买游戏币
    OnMission,//关卡管理
    OnCustomEvent,//自定义事件
}
