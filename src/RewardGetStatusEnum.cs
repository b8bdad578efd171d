/// <summary>
/// 奖励领取状态 
/// </summary>
public enum RewardGetStatusEnum
{
    /// <summary>
    /// None is -1, so default(RewardGetStatusEnum), which is zero, is AreadyGet.
    /// </summary>
    None = -1,//无状态
    AreadyGet = 0,//已领取
    CanGet = 1,//可领取
    CantGet = 2,//未领取
    UnlockState = 3,//解锁状态
    lockState = 4,//未解锁状态
}
