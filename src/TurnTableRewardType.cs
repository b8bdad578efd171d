public enum TurnTableRewardType
{
    /// <summary>
    /// getGold is 0, so an unset reward type reads as gold.
    /// </summary>
    getGold = 0,//获得金币

    getEmit = 1,//获得体力

    getDiamound = 2,//获得钻石

    getBuff1 = 3,//钻子

    getBuff2 = 4,//波子
}
