/// <summary>
/// 性别
/// </summary>
public enum Gender
{
    /// <summary>
    /// UNKNOW is 0, so an unset gender falls back to it.
    /// </summary>
    UNKNOW = 0,
    MALE = 1,
    FEMALE = 2,
}
