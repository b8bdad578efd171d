/// <summary>
/// 字母运动方向
/// </summary>
public enum TweenType
{
    /// <summary>
    /// Values are implicit from 0; up is the default and other is 4.
    /// </summary>
    up,
    down,
    left,
    right,
    other
}
