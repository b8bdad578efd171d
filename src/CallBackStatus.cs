/// <summary>
/// 成功失败状态
/// </summary>
public enum CallBackStatus
{
    /// <summary>
    /// SUCCEED is 0, so an unset status reads as success rather than failure.
    /// </summary>
    SUCCEED = 0,
    FAILURE = 1
}
