/// <summary>
/// 默认执行状态
/// </summary>
public enum DefaultExcuteEnum
{
    /// <summary>
    /// Relive is 0, so an unassigned value selects Relive, not Retry.
    /// </summary>
    Relive = 0,

    Retry = 1,
}
