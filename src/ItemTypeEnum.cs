/// <summary>
/// Values are sparse (1, 3, 10) and none is 0, so default(ItemTypeEnum) is undefined.
/// </summary>
public enum ItemTypeEnum
{
    /// <summary>
    /// 货币 
    /// </summary>
    Currency = 1,

    NeedleSkin = 3,

    Needle = 10,
}
