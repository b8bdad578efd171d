using System.Text.RegularExpressions;
using Xunit;
using static GameRun;

// The 7-day sign-in, the lucky wheel and the side menu, played through the host as a new user.
public class SignWheelMenuTests
{
    // The first-run tutorial: two taps and a merge, then the Game scene.
    const string Guide = "wait 3\nclick GuideSlots/Slot0\nwait 3\nclick GuideSlots/Slot1\nwait 3\ndrag GuideSlots/Slot0 GuideSlots/Slot2\nwait 5\n";

    [Fact]
    public void SignInOpensByItselfPaysEachDaysRewardAndStartsAgainAfterDaySeven()
    {
        using var run = new GameRun();
        string day1 = run.Play(Guide + "screen\nclick SignPanel(Clone)/GetBtn\nwait 1");
        Assert.Contains("SignPanel(Clone)/Days/Day1/Amount: x10", day1);
        Assert.Equal("10", run.Saved("Jewel"));

        run.OffsetDays = 1;
        string day2 = run.Play("wait 3\nscreen\nclick SignPanel(Clone)/GetTripleBtn\nwait 1");
        Assert.Contains("SignPanel(Clone)/Days/Day1/Claimed: Claimed", day2);
        Assert.DoesNotContain("Day2/Claimed", day2);
        Assert.Equal("1500", run.Saved("Gold")); // day 2: 500 coins, x3 after the ad

        for (run.OffsetDays = 2; run.OffsetDays <= 7; run.OffsetDays++) run.Play("wait 3\nclick SignPanel(Clone)/GetBtn\nwait 1");
        // Days 3, 5 and 7 pay 20, 30 and 100 gems; the 8th day starts again at day 1 (10 gems).
        Assert.Equal("170", run.Saved("Jewel"));
        Assert.Contains("\"signCount\":1,\"signTotalCount\":8", run.Saved("SignDay"));
    }

    [Fact]
    public void WheelSpinsFreeThenAfterAnAdAndPaysTheRewardItShows()
    {
        using var run = new GameRun();
        string output = run.Play(Guide + "click SignPanel(Clone)/CloseBtn\nwait 1\nscreen\nclick MenuBtn\nwait 1\nclick WheelBtn\nwait 1\n"
            + "click SpinBtn\nwait 4\nscreen\nclick RewardGetPanel(Clone)/GetBtn\nclick RewardGetPanel(Clone)/GetBtn\nclick RewardGetPanel(Clone)/CloseBtn\nwait 2\n"
            + "click SpinBtn\nwait 4\nscreen\nclick RewardGetPanel(Clone)/GetBtn\nwait 2");
        var shown = Regex.Matches(output, @"RewardGetPanel\(Clone\)/Amount: (\S+)").Select(m => m.Groups[1].Value)
            .Select(a => decimal.Parse(a.TrimEnd('k')) * (a.EndsWith("k") ? 1000 : 1)).ToList();
        Assert.Equal(2, shown.Count);
        // Only the second spin, past the one free spin a day, plays an ad.
        Assert.Single(Regex.Matches(output, @"\[ad\] ShowVideo"));
        Assert.True(output.IndexOf("[ad] ShowVideo") > output.IndexOf("RewardGetPanel(Clone)/Amount"));
        // Gold, gems and cups start at 0; whichever slots came up, what was shown was paid, once for three taps.
        int power = int.Parse(Regex.Match(output, @"PowerText: (\d+)/").Groups[1].Value);
        decimal paid = new[] { "Gold", "Jewel", "Power", "Cups" }.Sum(k => decimal.Parse(run.Saved(k) ?? "0")) - power;
        Assert.Equal(shown.Sum(), paid);

        run.OffsetDays = 1;
        string nextDay = run.Play("wait 3\nclick SignPanel(Clone)/CloseBtn\nwait 1\nclick WheelBtn\nwait 1\nclick SpinBtn\nwait 4\nscreen");
        Assert.Contains("RewardGetPanel(Clone)/Amount", nextDay);
        Assert.DoesNotContain("[ad] ShowVideo", nextDay);

        // Offline, no spin is free: after the ad the reward is paid and the spin is counted.
        using var offline = new GameRun();
        offline.Save("GuideIsOver", "true");
        offline.Environment["UNITY_WEB_REDIRECT"] = "http://127.0.0.1:" + FreePort();
        string spun = offline.Play("wait 3\nclick MenuBtn\nwait 1\nclick WheelBtn\nwait 1\nclick SpinBtn\nwait 4\nclick RewardGetPanel(Clone)/GetBtn\nwait 2\nscreen");
        Assert.Contains("[ad] ShowVideo", spun);
        Assert.DoesNotContain("RewardGetPanel", Screens(spun)[1]);
        Assert.Contains("\"count\":1", offline.Saved("FreeTurnTable"));
    }

    [Fact]
    public void MenuSlidesOutAndBackAndEachDotShowsSomethingToClaim()
    {
        using var run = new GameRun();
        // A daily task already done and not claimed (3 cups of 3).
        File.WriteAllText(Path.Combine(run.SaveFolder, "Mission"),
            "{\"keys\":[\"TaskInfo每日获得3个奖杯\"],\"values\":[\"{\\\"ID\\\":2,\\\"M_Count\\\":3,\\\"MissionStatu\\\":2}\"]}");
        string output = run.Play(Guide + "screen\nclick SignPanel(Clone)/GetBtn\nwait 1\nclick BuyCoinBtn\nwait 1\nclick ExchangeBtn\nwait 1\n"
            + "click MenuBtn\nwait 1\nscreen\nclick MenuCloseArea\nwait 1\nscreen");
        string[] screens = Screens(output);
        Assert.Equal(4, screens.Length);
        // New day: a free spin, the task and the sign-in are waiting; no achievement yet.
        foreach (string dot in new[] { "MenuDot", "WheelDot", "TaskDot", "SignDot" }) Assert.Contains(dot, screens[1]);
        Assert.DoesNotContain("AchDot", screens[1]);
        Assert.DoesNotContain("MenuCloseArea", screens[1]);
        // Signed in, and the 10 gems spent on coins finish the "spend 10 gems" achievement; menu out.
        Assert.DoesNotContain("SignDot", screens[2]);
        Assert.Contains("AchBtn/AchDot", screens[2]);
        Assert.Contains("MenuCloseArea/Text: Close menu", screens[2]);
        Assert.DoesNotContain("MenuCloseArea", screens[3]);
    }
}
