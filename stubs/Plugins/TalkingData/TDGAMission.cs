// Stand-in for the TalkingData game analytics SDK's TDGAMission: level begin, completion and
// failure. Each call is printed with its arguments.
public static class TDGAMission
{
    public static void OnBegin(string missionId)
    {
        TDGAFormat.Print("TDGAMission.OnBegin", missionId);
    }

    public static void OnCompleted(string missionId)
    {
        TDGAFormat.Print("TDGAMission.OnCompleted", missionId);
    }

    public static void OnFailed(string missionId, string cause)
    {
        TDGAFormat.Print("TDGAMission.OnFailed", missionId, cause);
    }
}
