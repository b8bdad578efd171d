/// <summary>
/// No member is 0, so default(GrowthEnum) is not a defined growth kind.
/// </summary>
public enum GrowthEnum
{
    NeedleGrowth = 1,//强化炮弹
    EnergirGrowth = 2,//强化体力
    CoinGrowth = 3,//强化金币收益
}
