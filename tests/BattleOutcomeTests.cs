using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;
using static GameRun;

// Power, buffs, the boss, win and defeat, played through the host from a save that starts at a chosen level.
// Level 1: five red germs 3 s apart; 2: four yellow, a heal buff, four blue; 3: five of red/yellow/blue
// (each in its colour's lane), a slow buff, orange; 4: the boss (20 hp, summons 2-hp germs).
public class BattleOutcomeTests
{
    const string Start = "wait 3\nclick StartBtn\n";

    static GameRun At(int level)
    {
        var run = new GameRun();
        Save(run, level);
        return run;
    }

    static void Save(GameRun run, int level) =>
        run.Save("GuideIsOver", "true", "OnInit", "true", "CurLevel", level, "Power", 80, "Gold", 0, "Jewel", 0, "NeedleLevel", 1);

    static string Repeat(string s, int n) => string.Concat(Enumerable.Repeat(s, n));

    static string Tap(params string[] colours) => string.Concat(colours.Select(c => $"click Needle_{c}_1(Clone)\n"));

    // Two shots of each colour, 0.1 s apart: kills a fresh 2-hp germ in each of those lanes.
    static string Kill(params string[] colours) => Tap(colours) + "wait 0.1\n" + Tap(colours);

    static int BossHp(string screen) => int.Parse(Regex.Match(screen, @"mon_boss_01\(Clone\)/HpText: (-?\d+)").Groups[1].Value);

    // The count of a daily task or achievement, by its Mission id.
    static int MissionCount(GameRun run, int id) => run.SaveFile("Mission").Values.Select(v => JsonDocument.Parse(v).RootElement)
        .Single(m => m.GetProperty("ID").GetInt32() == id).GetProperty("M_Count").GetInt32();

    [Fact]
    public void KillsFillThePowerMeterAndAFullPowerButtonHitsTheLaneGerms()
    {
        using var run = At(1);
        string output = run.Play(Start + Repeat("wait 3.1\n" + Kill("red"), 3)
            + "wait 2.8\nclick PowerBtn\nwait 0.5\nscreen\n" + Kill("red") + "wait 2.5\nscreen\nclick PowerBtn\nwait 1\nscreen\n");
        string[] s = Screens(output);

        // Three kills (power 3 of the energy level's 4): the button does nothing to the fourth germ.
        Assert.Contains("Lane0/mon_grem_red(Clone)/HpText: 2", s[1]);
        Assert.DoesNotContain("PowerFullEff", s[1]);
        // The fourth kill fills it; the button then kills the fifth germ untouched by bullets, clearing the level.
        Assert.Contains("PowerContent/PowerFullEff(Clone)", s[2]);
        Assert.Contains("Lane0/mon_grem_red(Clone)/HpText: 2", s[2]);
        Assert.DoesNotContain("mon_grem_red(Clone)/HpText", s[3]);
        Assert.Contains("SettlementPanel(Clone)/Reward/Amount: 100", s[3]);
    }

    [Fact]
    public void AHealBuffAddsAHeartAndASlowBuffSlowsLaneGermsForItsTime()
    {
        // The buffs move diagonally from the middle, up-right or down-left by chance: red and blue shots cover both.
        string atBuff = Repeat(Tap("red", "blue") + "wait 0.2\n", 9);
        using var run = At(2);
        string[] heal = Screens(run.Play(Start + Repeat("wait 2\n" + Kill("yellow"), 4) + "wait 3.8\nscreen\n" + atBuff + "wait 0.5\nscreen\n"));
        Assert.Contains("BuffPoint/buff_heal(Clone)", heal[1]);
        Assert.Equal(3, Count(heal[1], "Hearts/Heart"));
        Assert.DoesNotContain("buff_heal", heal[2]);
        Assert.Equal(4, Count(heal[2], "Hearts/Heart"));

        // Level 3: the three-colour wave dies, the slow buff is hit at about 16.8 s; the first orange germ
        // (18.5 s) would reach the player at about 28.3 s, and slowed until the slow ends, at about 29 s.
        Save(run, 3);
        string output = run.Play(Start + Repeat("wait 1.9\n" + Kill("red", "yellow", "blue"), 5) + "wait 4.9\n" + atBuff
            + "wait 9.4\nwait 2.5\nscreen\nwait 1\nscreen\n");
        string[] slow = Screens(output);
        Assert.Contains("敌人减速50%", slow[0]);
        Assert.Equal(3, Count(slow[1], "Hearts/Heart"));
        Assert.Equal(2, Count(slow[2], "Hearts/Heart"));
    }

    [Fact]
    public void TheBossComesDownPatrolsSummonsPayingHitPointsTakesBulletsAndDies()
    {
        using var run = At(4);
        // Red shots only: the red lane (x -280) misses the boss (300 wide) until it patrols left after its 5 s descent.
        string output = run.Play(Start + "wait 1.5\nscreen\n" + Repeat(Tap("red") + "wait 0.25\n", 22) + "screen\n"
            + Repeat(Tap("red") + "wait 0.25\n", 10) + "screen\n" + Repeat(Tap("red", "yellow", "blue") + "wait 0.3\n", 60) + "screen\n");
        string[] s = Screens(output);
        const string summon = "召唤出来的小怪的资源名";

        Assert.Equal(20, BossHp(s[1]));
        int summons = Count(s[0] + s[1], summon);
        Assert.True(summons >= 1);
        Assert.Equal(20 - 2 * summons, BossHp(s[2]));
        Assert.True(BossHp(s[3]) < 20 - 2 * Count(s[0] + s[1] + s[2], summon));
        Assert.DoesNotContain("mon_boss_01", s[4]);
        // The win: the count reaches 0, or -1 when the boss died summoning a 2-hp germ with 1 hp left.
        int win = Regex.Match(output, @"剩余细菌:(0|-\d+)\n").Index;
        Assert.True(win > 0);
        Assert.DoesNotContain(summon, output[win..]);   // a dead boss summons no more
        Assert.Contains("SettlementPanel(Clone)/Title: Level complete", s[4]);
        Assert.Equal("5", run.Saved("CurLevel"));
    }

    [Fact]
    public void AWinAdvancesAndSavesTheLevelPaysTheCoinsAndCountsTheWinAndKillsOnce()
    {
        using var run = At(1);
        // Level 1 (5 kills, 100 coins) claimed with the ad (x ADRate 2), then level 2 (8 kills, 192) claimed x1.
        string output = run.Play(Start + Repeat("wait 3.1\n" + Kill("red"), 5) + "wait 2\nclick DoubleGetBtn\nwait 3\nclick StartBtn\n"
            + Repeat("wait 1.9\n" + Kill("yellow"), 4) + "wait 7.9\n" + Repeat("wait 1.9\n" + Kill("blue"), 4)
            + "wait 2.5\nscreen\nclick SettlementPanel(Clone)/GetBtn\nwait 3\nscreen\n");
        string[] s = Screens(output);

        Assert.Contains("SettlementPanel(Clone)/Reward/Amount: 192", s[1]);
        Assert.Contains("CoinBar/GoldText: 200", s[1]);
        Assert.Contains("MainPanel(Clone)/StartBtn", s[2]);
        Assert.DoesNotContain("SettlementPanel", s[2]);
        Assert.Contains("CoinBar/GoldText: 392", s[2]);
        Assert.Equal("3", run.Saved("CurLevel"));
        Assert.Equal(2, MissionCount(run, 1));     // daily task: wins
        Assert.Equal(13, MissionCount(run, 3));    // daily task: kills
        Assert.Equal(13, MissionCount(run, 201));  // achievement: kills
    }

    [Fact]
    public void DefeatRevivesIntoTheSameFightRetryRestartsAndTheCountdownEndsInTheSettlement()
    {
        // Level 2 untouched: the fourth yellow germ takes the last heart at about 17.8 s; one blue germ is out.
        using var run = At(2);
        string[] s = Screens(run.Play(Start + "wait 18.5\nscreen\nclick ReliveBtn\nwait 0.2\nscreen\nwait 6\nscreen\nwait 6\nscreen\nwait 6\nscreen\n"));
        Assert.Contains("DefeatPanel(Clone)/Title: Defeated", s[1]);
        Assert.Equal(0, Count(s[1], "Hearts/Heart"));
        Assert.Equal(1, Count(s[1], "Lane2/mon_grem_blue(Clone)/HpText"));
        Assert.DoesNotContain("DefeatPanel", s[2]);
        Assert.Contains("WaitPanel(Clone)/TimeText: 3", s[2]);
        // After 3-2-1 the spawner goes on with the blue wave, and the frozen blue germ falls on to take a heart.
        Assert.DoesNotContain("WaitPanel", s[3]);
        Assert.True(Count(s[3], "Lane2/mon_grem_blue(Clone)/HpText") >= 2);
        Assert.Contains("DefeatPanel(Clone)/Title: Defeated", s[4]);
        Assert.DoesNotContain("DefeatPanel", s[5]);
        Assert.Contains("SettlementPanel(Clone)/Reward/Amount: 0", s[5]);
        Assert.Equal("2", run.Saved("CurLevel"));

        string output = run.Play(Start + "wait 18.5\nclick RetryBtn\nwait 2.5\nscreen\n");
        string retry = Screens(output)[1];
        Assert.Equal(2, Count(output, "当前第2关"));
        Assert.DoesNotContain("DefeatPanel", retry);
        Assert.Equal(3, Count(retry, "Hearts/Heart"));
        Assert.Contains("RemainText: 剩余细菌: 100%", retry);
        Assert.DoesNotContain("mon_grem_blue", retry);
        Assert.Contains("Lane1/mon_grem_yellow(Clone)/HpText: 2", retry);

        // No video for the revive: the game goes on and the countdown still ends in the settlement.
        run.Environment["ASC_SDK_NO_VIDEO"] = "1";
        string noVideo = Screens(run.Play(Start + "wait 18.5\nclick ReliveBtn\nwait 8\nscreen\n"))[1];
        Assert.DoesNotContain("DefeatPanel", noVideo);
        Assert.Contains("SettlementPanel(Clone)/Reward/Amount: 0", noVideo);
    }
}
