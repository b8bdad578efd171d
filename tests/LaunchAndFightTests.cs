/*
 * Each test makes a fresh GameRun, whose new temporary save folder holds only what Seed writes, or
 * nothing at all for the first-run tests. It then plays a typed command script through the host
 * and splits the printed output with Screens, where item 0 is whatever came before the first
 * screen. Assertions check printed object paths and texts, and the values left in the user save.
 * Calling Play again on the same run starts from what the last play saved, which StartLevel and
 * the locale check in Fight depend on.
 */
using System.Text.RegularExpressions;
using Xunit;
using static GameRun;

// Launch, tutorial, main screen, starting a level, the fight and the merge, each played through the host.
public class LaunchAndFightTests
{
    /// <summary>
    /// Gives four screens: the first step, then one after each tutorial action. Screens index 1 to
    /// 4 follow the waits that come after the start, the click on Slot0, the click on Slot1 and the
    /// drag.
    /// </summary>
    const string Tutorial = "wait 3\nscreen\nclick Slot0\nwait 2\nscreen\nclick Slot1\nwait 2\nscreen\ndrag Slot0 Slot2\nwait 4\nscreen\n";
    /// <summary>
    /// Printed paths of the level-1 needle models, used as click and drag targets; slots 0, 1 and 2
    /// hold red, yellow and blue.
    /// </summary>
    const string Red = "Needle0/Needle_red_1(Clone)", Yellow = "Needle1/Needle_yellow_1(Clone)", Blue = "Needle2/Needle_blue_1(Clone)";

    /// <summary>A save past the tutorial at the given level and power (the test's starting point).</summary>
    static void Seed(GameRun run, int level, int power) => run.Save("OnInit", "true", "GuideIsOver", "true", "CurLevel", level, "Power", power);

    /// <summary>
    /// No Save call, so the host starts with no user data file and has to write its own defaults.
    /// </summary>
    [Fact]
    public void Launch_NewSaveGetsItsDefaultsAndGoesToTheTutorial()
    {
        using var run = new GameRun();
        string output = run.Play("wait 3\nscreen");

        Assert.Contains("加载器成功:ConfigDataLoader", output);
        // Read back from 1_UserData after the run, in this order: 0 gems, 0 gold, level 1, needle
        // level 1, 80 power.
        Assert.Equal(new[] { "0", "0", "1", "1", "80" }, new[] { "Jewel", "Gold", "CurLevel", "NeedleLevel", "Power" }.Select(k => run.Saved(k)));
        Assert.Contains("[analytics] TalkingDataGA.OnStart", output);
        Assert.Contains("[ad] Init", output);
        // The tutorial's first germ has 1 hit point, against the 2 of a level-1 germ.
        Assert.Contains("GuideEnemys/Lane0/GuideEnemy_red(Clone)/HpText: 1", output);
        Assert.DoesNotContain("MainPanel", output);
    }

    [Fact]
    public void Tutorial_EachKilledGermOpensTheNextStepThenTheGameLoads()
    {
        using var run = new GameRun();
        string[] screens = Screens(run.Play(Tutorial));

        // After the start, the finger points at Slot0, and the blue germ waits until the red one
        // is killed.
        Assert.Contains("GuideSlots/Slot0/Finger", screens[1]);
        Assert.DoesNotContain("GuideEnemy_blue", screens[1]);
        Assert.Contains("GuideEnemy_blue(Clone)/HpText: 1", screens[2]);
        Assert.DoesNotContain("GuideEnemy_red", screens[2]);
        // The third germ, yellow-red, appears only after the blue one dies.
        Assert.Contains("GuideEnemy_yellowred(Clone)/HpText: 1", screens[3]);
        Assert.Contains("ThirdStepFinger", screens[3]);
        // GuideIsOver is saved before the main panel of the fourth screen shows.
        Assert.Equal("true", run.Saved("GuideIsOver"));
        Assert.Contains("MainPanel(Clone)/StartBtn", screens[4]);
    }

    [Fact]
    public void MainScreen_ARunPastTheTutorialOpensItsPanelsAndMusic()
    {
        using var run = new GameRun();
        Seed(run, 1, 80);
        string output = run.Play("wait 3\nscreen");

        Assert.DoesNotContain("GuideEnemys", output);
        // The two-space indent and the surrounding line breaks make each match a whole line for
        // the panel itself, not a longer path that only contains the name.
        foreach (string panel in new[] { "MainPanel", "LevelPanel", "GrowthPanel", "CurrencyPanel", "MenuePanel", "CoinRewardPanel" })
            Assert.Contains("\n  " + panel + "(Clone)\n", output);
        Assert.Contains("[audio] play vf_main_bgm_01 volume 1 loop", output);
    }

    [Fact]
    public void StartLevel_SpendsTheLevelCostOrOpensTheGemToPowerExchange()
    {
        using var run = new GameRun();
        // The seed holds 7 power, enough for one start at 5 but not for a second.
        Seed(run, 1, 7);
        string output = run.Play("wait 3\nscreen\nclick StartBtn\nwait 1");
        // Uses the shown value rather than the seeded 7, since that is the amount the start
        // actually pays from.
        int before = int.Parse(Regex.Match(output, @"PowerText: (\d+)/").Groups[1].Value);
        Assert.Contains("当前第1关", output);
        Assert.Equal(before - 5, int.Parse(run.Saved("Power")));

        // This play begins from the 2 left by the first: below the cost, so no level starts and
        // the exchange opens instead.
        output = run.Play("wait 3\nclick StartBtn\nwait 1\nscreen");
        Assert.DoesNotContain("当前第1关", output);
        Assert.Contains("PowerPanel(Clone)/ExchangeBtn", output);
        // The refused start leaves the saved power unchanged.
        Assert.Equal(before - 5, int.Parse(run.Saved("Power")));
    }

    [Fact]
    public void Fight_BulletsHurtOrHealGermsKillsPayAndAGermThroughCostsAHeart()
    {
        using var run = new GameRun();
        Seed(run, 1, 80);
        // Level 1: wave 1 drops a red germ (2 hit points) into lane 0 every 3 seconds; coins are hit points x 10.
        string[] screens = Screens(run.Play("wait 3\nclick StartBtn\nwait 3.5\nscreen\n" +
            $"drag {Yellow} {Red}\nwait 1.5\nscreen\nclick {Red}\nwait 1.5\nclick {Red}\nwait 1.5\nscreen\n" +
            $"click {Red}\nwait 1.5\nscreen\nwait 8\nscreen\nwait 3\nscreen"));

        // At 3.5 s the first germ is in lane 0 with its full 2 hit points.
        Assert.Contains("EnemySpawn/Lane0/mon_grem_red(Clone)/HpText: 2", screens[1]);
        // After the drag its hit points go up from 2 to 3.
        Assert.Contains("EnemySpawn/Lane0/mon_grem_red(Clone)/HpText: 3", screens[2]);
        Assert.Contains("EnemySpawn/Lane0/mon_grem_red(Clone)/HpText: 1", screens[3]);
        // Two red shots bring it down from 3 to 1; nothing is paid until the kill.
        Assert.Contains("Coins/Text: 0", screens[3]);
        // The kill pays 2 x 10 = 20, from the germ's base hit points rather than the healed 3, and
        // one of five germs is gone, so 80% remain.
        Assert.Contains("Coins/Text: 20", screens[4]);
        Assert.Contains("RemainText: 剩余细菌: 80%", screens[4]);
        Assert.Contains("Hearts/Heart3", screens[4]);
        // A germ that gets through takes Heart3 and also counts against the remaining share: 3 of
        // 5 left, so 60%.
        Assert.DoesNotContain("Hearts/Heart3", screens[5]);
        Assert.Contains("Hearts/Heart2", screens[5]);
        Assert.Contains("RemainText: 剩余细菌: 60%", screens[5]);
        Assert.Contains("RemainText: 剩余细菌: 40%", screens[6]);

        // On a device whose locale writes 0,5: the table's "1.5" is still a fall speed of 1.5, and idle income counts.
        run.Environment["LANG"] = run.Environment["LC_ALL"] = "de_DE.UTF-8";
        // Reuses the save from the play above, which spent 5 power on its start.
        string german = run.Play("wait 3\nclick StartBtn\nwait 8\nscreen");
        Assert.Contains("Hearts/Heart3", Screens(german)[1]);
        Assert.DoesNotContain("[error]", german);
    }

    [Fact]
    public void Merge_DuringAFightTheMixedBulletHurtsTheMixedGerm()
    {
        using var run = new GameRun();
        Seed(run, 3, 80);
        // Level 3: five germs of the three plain colours, each in its own colour's lane, then a slow buff, then
        // orange (yellow-red) germs with 3 hit points in lane 0 or 1; yellow and red are merged both ways.
        string shots = string.Concat(Enumerable.Repeat($"click {Red}\nclick {Yellow}\nclick {Blue}\nwait 1\n", 15));
        string output = run.Play("wait 3\nclick StartBtn\n" + shots + "wait 4\nscreen\n" +
            $"drag {Yellow} {Red}\ndrag {Red} {Yellow}\nwait 2\nscreen");
        string[] screens = Screens(output);

        // Before any merge, the orange germ still has all 3 of its hit points.
        Assert.Contains("mon_grem_yellowred(Clone)/HpText: 3", screens[1]);
        // The yellow and red needles are merged both ways, and the orange germ then drops from 3
        // to 2.
        Assert.Contains("mon_grem_yellowred(Clone)/HpText: 2", screens[2]);
        Assert.DoesNotContain("[error]", output);
    }
}
