/// <summary>
/// 物品执行类型
/// </summary>
public enum ItemExcuteType
{
    /// <summary>
    /// add is 0, so an unset execution type adds rather than subtracts.
    /// </summary>
    add = 0,
    sub = 1,

}
