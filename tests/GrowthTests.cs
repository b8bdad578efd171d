using System.Text.RegularExpressions;
using Xunit;
using static GameRun;

// Upgrades, needle skins and idle income, played through the host by a player past the tutorial.
public class GrowthTests
{
    // The user save: the tutorial done, level 1, 80 power, plus the given keys.
    static void Save(GameRun run, params object[] pairs) =>
        run.Save(new object[] { "OnInit", "true", "GuideIsOver", "true", "CurLevel", 1, "Power", 80 }.Concat(pairs).ToArray());

    // The text of the last shown object whose path ends with the given name.
    static string Shown(string output, string name) => Regex.Matches(output, "/" + Regex.Escape(name) + ": (.*)").Last().Groups[1].Value;

    // How many of the three needle slots hold a needle model of the given skin (1 to 3).
    static int Needles(string screen, int skin) => Regex.Matches(screen, $@"Needle\d/Needle_\w+_{skin}\(Clone\)\n").Count;

    [Fact]
    public void UpgradesSpendGoldOrAnAdAndANeedleUpgradeChangesSkinAndDamage()
    {
        using var run = new GameRun();
        // 175 gold pays needle levels 2 (50) and 3 (100), not 4 (200); the idle-income card is at its top level 5.
        Save(run, "Gold", "175", "NeedleLevel", "1", "CoinLevel", "5");
        string output = run.Play("wait 3\nclick NeedleCard/BuyBtn\nclick NeedleCard/BuyBtn\nwait 1\nscreen\nclick NeedleCard/BuyBtn\nwait 0.5\nscreen\n"
            + "click EnergyTab\nwait 0.5\nscreen\nclick EnergyCard/BuyBtn\nwait 1\nscreen\nclick IncomeTab\nwait 0.5\nscreen\n"
            + "click StartBtn\nwait 6\nclick Needle_red_2(Clone)\nwait 1.5\nscreen");
        var screens = Screens(output);
        Assert.Contains("NeedleCard/Level: 等级: Lv.3", screens[1]);
        Assert.Contains("NeedleCard/BuyBtn/Price: 200", screens[1]);
        Assert.Contains("CoinBar/GoldText: 25", screens[1]);
        Assert.Equal(3, Needles(screens[1], 2)); // level 3 brings skin 102
        // Short of gold: a tip, and the gem-to-gold exchange opens; nothing is bought.
        Assert.Contains("Tips(Clone)/Text: 金币不足", screens[2]);
        Assert.Contains("PowerPanel(Clone)/Title: 金币兑换", screens[2]);
        Assert.Contains("NeedleCard/Level: 等级: Lv.3", screens[2]);
        // Energy rows offer a free level by ad when gold is short.
        Assert.Contains("EnergyCard/BuyBtn/Price: 免费领取", screens[3]);
        Assert.Contains("EnergyCard/Level: 等级: Lv.2", screens[4]);
        Assert.Contains("CoinBar/GoldText: 25", screens[4]);
        Assert.Contains("IncomeCard/Level: 等级: Lv.5", screens[5]);
        Assert.DoesNotContain("IncomeCard/BuyBtn", screens[5]);
        // One shot of damage 3 kills a 2-hp germ (damage 1 would leave it at 1): 1 of 5 germs, 2 hp x 10 coins.
        Assert.Contains("RemainText: 剩余细菌: 80%", screens[6]);
        Assert.Contains("GamePanel(Clone)/Coins/Text: 20", screens[6]);
        Assert.Equal(("25", "3", "2", "102"), (run.Saved("Gold"), run.Saved("NeedleLevel"), run.Saved("EnergirLevel"), run.Saved("CurrentUseNeedleId")));
    }

    [Fact]
    public void SkinTabLocksSkinsAboveTheNeedleLevelAndAChosenSkinSwapsTheNeedlesAndIsKept()
    {
        using var run = new GameRun();
        Save(run, "Gold", "0", "NeedleLevel", "3", "CurrentUseNeedleId", "101");
        string output = run.Play("wait 3\nclick SkinTab\nwait 0.5\nscreen\nclick LockedTag\nclick UseTag\nwait 1\nscreen");
        var screens = Screens(output);
        Assert.Equal(new[] { "正在使用", "未使用", "针筒等级5解锁" }, Regex.Matches(screens[1], @"SkinCell\(Clone\)/Des: (.*)").Select(m => m.Groups[1].Value));
        Assert.Equal(3, Needles(screens[1], 1));
        // The locked skin (needle level 5) is not taken; the unlocked one is.
        Assert.Equal(new[] { "未使用", "正在使用", "针筒等级5解锁" }, Regex.Matches(screens[2], @"SkinCell\(Clone\)/Des: (.*)").Select(m => m.Groups[1].Value));
        Assert.Equal(3, Needles(screens[2], 2));
        Assert.Equal("102", run.Saved("CurrentUseNeedleId"));

        Assert.Equal(3, Needles(run.Play("wait 3\nscreen"), 2)); // the saved skin shows from the start
    }

    [Fact]
    public void IdleCoinsAccrueAtTheCoinLevelRateUpToTheCapAndAreClaimedAtOnceOrTripledAfterAnAd()
    {
        using var run = new GameRun();
        Save(run, "Gold", "0");
        // Level 1 earns 10 coins each 10 s, counted each 10 s: about 25 after 20 s in the game and 5 in the background,
        // under the 100 that opens the panel.
        string first = run.Play("wait 5\npause 5\nwait 20\nscreen\nclick CoinGetBtn\nwait 1\nscreen");
        int small = int.Parse(Shown(Screens(first)[1], "CoinGetBtn/Amount"));
        Assert.InRange(small, 24, 26);
        Assert.Equal(small.ToString(), run.Saved("Gold"));
        Assert.Equal("0", Shown(first, "CoinGetBtn/Amount"));

        run.OffsetDays = 1; // a day away earns 86400, capped at setting 50 (10000)
        string next = run.Play("wait 3\nclick CoinGetBtn\nwait 1\nscreen\nclick GetTripleBtn\nwait 2\nscreen");
        var screens = Screens(next);
        Assert.Contains("CoinGetBtn/Amount: 10.00k", screens[1]);
        Assert.Contains("RewardGetPanel(Clone)/Amount: 10.00k", screens[1]);
        Assert.Equal((30000 + small).ToString(), run.Saved("Gold"));
        Assert.Equal("0", Shown(screens[2], "CoinGetBtn/Amount"));
        Assert.DoesNotContain("RewardGetPanel", screens[2]);
    }
}
