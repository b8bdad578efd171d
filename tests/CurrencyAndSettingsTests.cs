using System.Text.RegularExpressions;
using Xunit;
using static GameRun;

// Currencies, the gem exchange, the settings switches and the ad/analytics/tips stand-ins, each
// driven through the host from a save that has passed the tutorial.
public class CurrencyAndSettingsTests
{
    // Writes the user data file as SerializationDictionary does: a first run's defaults, tutorial done.
    static GameRun Run(params string[] keyValues)
    {
        var run = new GameRun();
        run.Save(new object[] { "OnInit", "true", "GuideIsOver", "true", "CurLevel", "1", "NeedleLevel", "1" }.Concat(keyValues).ToArray());
        return run;
    }

    static string Text(string screen, string path) => Regex.Match(screen, Regex.Escape(path) + ": (.*)").Groups[1].Value;

    // Seconds since 1970 on the local clock, as ServerTime.ConvertToDouble counts them.
    static long Now() => (long)(DateTime.Now - new DateTime(1970, 1, 1).ToLocalTime()).TotalSeconds;

    [Fact]
    public void CurrenciesShowAndPowerRegeneratesForTimeAwayUpToTheCap()
    {
        // 250 s away at 60 s a point: 4 points, then one more 60 s later.
        using (var run = Run("Jewel", "7", "Gold", "1234", "Power", "50", "PowerTime", (Now() - 250).ToString()))
        {
            var screens = Screens(run.Play("wait 3\nscreen\nwait 60\nscreen"));
            Assert.Equal("1.23k", Text(screens[1], "GoldText"));
            Assert.Equal("7", Text(screens[1], "GemText"));
            Assert.Equal("54/100", Text(screens[1], "PowerText"));
            Assert.Equal("55/100", Text(screens[2], "PowerText"));
        }
        // An hour away at 98 fills only to the cap of 100.
        using (var run = Run("Power", "98", "PowerTime", (Now() - 3600).ToString()))
        {
            Assert.Equal("100/100", Text(Screens(run.Play("wait 3\nscreen"))[1], "PowerText"));
        }
    }

    [Fact]
    public void ExchangeSpendsGemsForPowerAndGoldAndTellsWhenGemsRunOut()
    {
        using var run = Run("Jewel", "5", "Gold", "500", "Power", "98", "CoinLevel", "1");
        var screens = Screens(run.Play(
            "wait 3\nclick BuyPowerBtn\nwait 1\nscreen\nclick SubBtn\nclick SubBtn\nclick AddBtn\nscreen\n" +
            "click ExchangeBtn\nwait 3\nscreen\nclick PowerPanel(Clone)/CloseBtn\nwait 1\n" +
            "click BuyCoinBtn\nwait 1\nclick AddBtn\nscreen\nclick ExchangeBtn\nwait 0.1\nscreen\nwait 3\nscreen\n" +
            "click PowerPanel(Clone)/CloseBtn\nwait 1\nclick BuyPowerBtn\nwait 1\nclick ExchangeBtn\nwait 0.1\nscreen"));
        // Power panel: the 2 gems that fill to the cap, 5 power a gem; minus twice and plus once.
        Assert.Equal(("2", "10"), (Text(screens[1], "Cost/Amount"), Text(screens[1], "Get/Amount")));
        Assert.Equal(("1", "5"), (Text(screens[2], "Cost/Amount"), Text(screens[2], "Get/Amount")));
        Assert.Equal(("4", "103/100"), (Text(screens[3], "GemText"), Text(screens[3], "PowerText")));
        // Gold panel: all 4 gems at (level 1 x 50 + 100) each; plus cannot go past the gems held.
        Assert.Equal(("4", "600"), (Text(screens[4], "Cost/Amount"), Text(screens[4], "Get/Amount")));
        // The gold counter changes when the fly-in arrives.
        Assert.Equal(("0", "500"), (Text(screens[5], "GemText"), Text(screens[5], "GoldText")));
        Assert.Contains("GoldEff(Clone)", screens[5]);
        Assert.Equal("1.10k", Text(screens[6], "GoldText"));
        Assert.Equal("钻石不足", Text(screens[7], "Tips(Clone)/Text"));
        Assert.Equal("103/100", Text(screens[7], "PowerText"));
    }

    [Fact]
    public void SwitchesStopMusicSoundAndVibrationAndSurviveARestart()
    {
        using var run = Run("Jewel", "10", "Gold", "500");
        string output = run.Play("wait 3\nclick MenuBtn\nclick SettingBtn\nwait 1\n" +
            "click MusicToggle\nclick SoundToggle\nclick VibrationToggle\nwait 1\nclick SettingPanel(Clone)/CloseBtn\nwait 1\n" +
            "click BuyCoinBtn\nwait 1\nclick ExchangeBtn\nwait 3\nscreen");
        Assert.Contains("[audio] stop vf_main_bgm_01", output);
        // The exchange taps and its fly-in make no sound and no vibration.
        string after = output.Substring(output.IndexOf("兑换_购买金币界面"));
        Assert.Equal("2.00k", Text(after, "GoldText"));
        Assert.DoesNotContain("[audio]", after);
        Assert.DoesNotContain("[haptic]", after);

        output = run.Play("wait 3\nclick MenuBtn\nclick SettingBtn\nwait 1\nscreen");
        Assert.DoesNotContain("[audio] play vf_main_bgm_01", output);
        foreach (var name in new[] { "MusicToggle", "SoundToggle", "VibrationToggle" })
            Assert.Contains("SettingPanel(Clone)/" + name + "/Off", output);
    }

    [Fact]
    public void WithNoVideoAnAdShowsTheFailureTipWhichHidesAndPaysNothing()
    {
        using var run = Run("Jewel", "10");
        run.Environment["ASC_SDK_NO_VIDEO"] = "1";
        string output = run.Play("wait 3\nclick GetTripleBtn\nwait 0.5\nscreen\nwait 2\nscreen");
        var screens = Screens(output);
        Assert.Equal("视频未准备", Text(screens[1], "Tips(Clone)/Text"));
        Assert.DoesNotContain("Tips(Clone)", screens[2]);
        Assert.Equal("10", Text(screens[2], "GemText"));
        Assert.DoesNotContain("at TipsHide", output);
    }
}
