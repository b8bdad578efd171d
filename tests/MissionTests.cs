using System.Text.Json;
using Xunit;
using static GameRun;

// Server time, daily tasks, achievements and saves, played through the host.
public class MissionTests
{
    const string Menu = "wait 4\nclick SignPanel(Clone)/CloseBtn\nwait 1\nclick MenuBtn\nwait 1\n";

    // A player past the tutorial, with the given mission records ("key", id, count, status).
    static void Seed(GameRun run, params (string key, int id, int count, int statu)[] missions)
    {
        run.Save("GuideIsOver", "true");
        var values = missions.Select(m => JsonSerializer.Serialize(new { ID = m.id, M_Count = m.count, MissionStatu = m.statu }));
        File.WriteAllText(Path.Combine(run.SaveFolder, "Mission"),
            JsonSerializer.Serialize(new { keys = missions.Select(m => m.key), values }));
    }

    static (int count, int statu) Mission(GameRun run, string key)
    {
        using var doc = JsonDocument.Parse(run.SaveFile("Mission")[key]);
        return (doc.RootElement.GetProperty("M_Count").GetInt32(), doc.RootElement.GetProperty("MissionStatu").GetInt32());
    }

    [Fact]
    public void ServerTimeFallsBackResetsTasksOnANewDayAndIsFetchedAgainAfterThreeMinutesAway()
    {
        using var run = new GameRun();
        string today = DateTime.Now.ToString("yyyy-MM-dd"), tomorrow = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd");
        string first = run.Play("wait 2");
        Assert.Contains("当前服务器的时间" + today + "          最后时间" + today, first);
        Assert.Equal(today, run.Saved("PreTime"));
        File.WriteAllText(Path.Combine(run.SaveFolder, "Mission"), "{\"keys\":[\"TaskInfo每日通关1次\"],\"values\":[\"{\\\"ID\\\":1,\\\"M_Count\\\":1,\\\"MissionStatu\\\":2}\"]}");

        run.OffsetDays = 1;
        run.Environment["TIME_FAIL_FIRST"] = "1";
        string output = run.Play("wait 7\npause 181\nwait 3");

        // The first service fails each time, and the second gives the next day, which resets the tasks.
        Assert.Contains("当前服务器的时间" + tomorrow + "          最后时间" + today, output);
        Assert.Equal((0, -1), Mission(run, "TaskInfo每日通关1次"));
        long online = long.Parse(run.Saved("LastOnlineTime"));
        Assert.InRange(online - DateTimeOffset.UtcNow.AddDays(1).ToUnixTimeSeconds(), -400, 10);
        // Three minutes away: back at the first scene, where the time is fetched again.
        Assert.Contains("已离开应用181", output);
        Assert.Equal(2, Count(output, "加载器成功:AppConfig"));
        Assert.Contains("当前服务器的时间" + tomorrow + "          最后时间" + tomorrow, output);

        // An answer with no time counts as a failure: the second service gives the time.
        run.Environment["TIME_FAIL_FIRST"] = "empty";
        Assert.Contains("当前服务器的时间" + tomorrow, run.Play("wait 2"));
        // Offline: each service is asked once, no more.
        run.Environment["UNITY_WEB_REDIRECT"] = "http://127.0.0.1:" + FreePort();
        Assert.Equal(2, Count(run.Play("wait 3"), "Connection refused"));
    }

    [Fact]
    public void DailyTasksCountAFightAndCupsAndPayEachClaimOnce()
    {
        using var run = new GameRun();
        Seed(run, ("TaskInfo每日消灭10个细菌", 3, 5, 1));
        string fight = string.Concat(Enumerable.Repeat("wait 0.5\nclick Needle_red_1(Clone)\n", 60));
        string output = run.Play(Menu + "click TaskBtn\nwait 2\nscreen\nclick TaskCell(Clone)/GetBtn\n" + fight
            + "wait 3\nclick SettlementPanel(Clone)/GetBtn\nwait 3\nclick MenuBtn\nwait 1\nclick AchBtn\nwait 2\n"
            + "click AchPanel(Clone)/GetAllBtn\nwait 1\nclick AchPanel(Clone)/CloseBtn\nwait 1\nclick MenuBtn\nwait 1\nclick TaskBtn\nwait 2\n"
            + "screen\nclick TaskCell(Clone)/GetBtn 3\nwait 1\nscreen\nclick TaskCell(Clone)/GetBtn 3\nwait 1\nclick TaskPanel(Clone)/GetFiveBtn\nwait 2\nscreen");
        string[] screens = Screens(output);

        // Before: progress and reward amounts; "go" on the kill task starts level 1.
        Assert.Contains("Des: 每日消灭10个细菌", screens[1]);
        Assert.Contains("Text: 5/10", screens[1]);
        Assert.Contains("Amount: 15", screens[1]);
        Assert.Contains("GetBtn/Text: 前往", screens[1]);
        Assert.Contains("当前第1关", output);
        // After the win (5 kills) and an achievement's 3 cups: every task is claimable.
        Assert.Contains("Text: 1/1", screens[2]);
        Assert.Contains("Text: 3/3", screens[2]);
        Assert.Contains("Text: 10/10", screens[2]);
        Assert.Equal(3, Count(screens[2], "GetBtn/Text: 领取"));
        // The third cell, the win task, is claimed alone: 100 gems (achievement x5) and its 10.
        Assert.Contains("GemText: 110", screens[3]);
        Assert.Equal(1, Count(screens[3], "GetBtn/Text: 已领取"));
        Assert.Equal(2, Count(screens[3], "GetBtn/Text: 领取"));
        // A second tap on it pays nothing; then x5 the cups and kill tasks (5 x 35).
        Assert.Equal("285", run.Saved("Jewel"));
        Assert.Contains("GemText: 285", screens[4]);
        Assert.Equal(3, Count(screens[4], "GetBtn/Text: 已领取"));
        Assert.Equal((10, 3), Mission(run, "TaskInfo每日消灭10个细菌"));
    }

    [Fact]
    public void AchievementTiersUnlockInTurnAndAllX5PaysGemsAndCups()
    {
        using var run = new GameRun();
        Seed(run, ("AchInfo累计通关1关", 101, 1, 2), ("AchInfo累计通关5关", 102, 5, 0), ("AchInfo累计通关20关", 103, 5, 0));
        string output = run.Play(Menu + "click AchBtn\nwait 2\nscreen\nclick AchPanel(Clone)/GetAllBtn\nwait 3\nscreen");
        string[] screens = Screens(output);

        Assert.Contains("Des: 累计通关1关", screens[1]);
        Assert.DoesNotContain("Des: 累计通关5关", screens[1]);
        // Claiming tier 1 unlocks tier 2, already at its target (5/5), which is claimed in turn; tier 3 shows 5/20.
        Assert.Contains("Text: 5/5", screens[2]);
        Assert.Contains("Text: 5/20", screens[2]);
        Assert.Equal(2, Count(screens[2], "GetBtn/Text: 已领取"));
        // x5 gems (20 + 50), cups once (3 + 5), which both cup tiers count.
        Assert.Equal("350", run.Saved("Jewel"));
        Assert.Equal("8", run.Saved("Cups"));
        Assert.Contains("Cups/Text: 8", screens[2]);
        Assert.Equal((8, 2), Mission(run, "AchInfo累计获得3个奖杯"));
        Assert.Equal((8, 0), Mission(run, "AchInfo累计获得10个奖杯"));
        Assert.Equal((5, 1), Mission(run, "AchInfo累计通关20关"));

        // A save with no record of the next tier yet: claiming tier 1 still unlocks it, at 0 of 5.
        Seed(run, ("AchInfo累计通关1关", 101, 1, 2));
        string fresh = Screens(run.Play(Menu + "click AchBtn\nwait 2\nclick AchCell(Clone)/GetBtn 1\nwait 2\nscreen"))[1];
        Assert.Contains("Des: 累计通关5关", fresh);
        Assert.Contains("Text: 0/5", fresh);
        Assert.Equal((0, 1), Mission(run, "AchInfo累计通关5关"));
    }

    [Fact]
    public void MoneyAndClaimedTasksSurviveARestart()
    {
        using var run = new GameRun();
        Seed(run, ("TaskInfo每日通关1次", 1, 1, 2), ("TaskInfo每日获得3个奖杯", 2, 3, 2));
        run.Play(Menu + "click TaskBtn\nwait 2\nclick TaskPanel(Clone)/GetAllBtn\nwait 2");

        string screen = Screens(run.Play(Menu + "click TaskBtn\nwait 2\nscreen"))[1];

        Assert.Contains("GemText: 30", screen);
        Assert.Equal(2, Count(screen, "GetBtn/Text: 已领取"));
        Assert.Contains("Text: 0/10", screen);
    }
}
