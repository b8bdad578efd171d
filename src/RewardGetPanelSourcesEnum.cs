/// <summary>
/// 奖励领取界面管理枚举
/// </summary>
public enum RewardGetPanelSourcesEnum
{
    /// <summary>
    /// Values start at 1, so the default value 0 matches no source.
    /// </summary>
    offlineReward = 1,
    turnTable = 2,
    achievement = 3,
    sign = 4,
    dailyTask = 5,
    physicalPowerExchange = 6,
    coinExchange = 7,
    /// <summary>
    /// The three intensify sources take 8 to 10.
    /// </summary>
    intensifyEnergir = 8,
    intensifyNeedle = 9,
    intensifyCoinEarnings = 10,
}
