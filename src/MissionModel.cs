/// <summary>
/// Mission status record for analytics; cause is only reported on failure.
/// </summary>
public class MissionModel : BaseTalkingDataModel
{
    public MissionStatusEnum missionEnum;
    public string missionId;
    public string cause = "血量耗尽";
}
