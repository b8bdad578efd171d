/// <summary>
/// Three mission states with implicit values 0, 1 and 2, in declaration order.
/// </summary>
public enum MissionStatusEnum
{
    begin,
    completed,
    faild,
}
