using UnityEngine;

/// <summary>
/// 执行类型
/// </summary>
public enum ExcuteTypeEnum
{
    /// <summary>
    /// Init is 0, so a zeroed field reads as Init; the values run 0 to 5 without gaps.
    /// </summary>
    Init = 0,
    SetAccount = 1,
    OnRewrad = 2,
    OnMission = 3,
    OnCustomEvent = 4,
    OnPurchase = 5,
}
