/// <summary>
/// Numbering starts at 1, so default(ADPointEnum), which is zero, matches no placement.
/// </summary>
public enum ADPointEnum
{
    //复活
    AD1 = 1,//试玩复活
    AD2 = 2,//复活

    //胜利奖励
    AD3 = 3,//试玩
    AD4 = 4,//金币X3
    AD5 = 5,//宝石X2

    //主页面领取
    AD6 = 6,//观看广告领取奖励

    //失败奖励
    AD7 = 7,//试玩
    AD8 = 8,

    //离线奖励
    AD9 = 9,//离线三倍

    //签到
    AD10 = 10,//一倍signIndex
    AD11 = 11,//双倍signIndex

    //免费领取商店
    AD12 = 12,//免费领取商店
}
