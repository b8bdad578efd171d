public enum NeedleSkinCellStatus
{
    /// <summary>
    /// Starts at 1, so default(NeedleSkinCellStatus) is no defined state.
    /// </summary>
    UnLock = 1,//未解锁

    UnUse = 2,//未使用

    Use = 3,//已使用中
}
