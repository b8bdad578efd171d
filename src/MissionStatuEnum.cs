public enum MissionStatuEnum
{
    None = -1,//主面板红点预留状态

    /// <summary>
    /// Onlock takes 0 after None's -1, so default(MissionStatuEnum) is Onlock, not None.
    /// </summary>
    Onlock,//未解锁
    CantGet,//解锁未完成
    CanGet,//解锁已完成未领取
    AlreadyGet,//已领取
}
