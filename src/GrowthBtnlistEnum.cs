/// <summary>
/// Four button identifiers numbered 0 to 3: three intensify options and Skin.
/// </summary>
public enum GrowthBtnlistEnum
{
    IntensifyEnergir = 0,
    IntensifyNeedle = 1,
    IntensifyCoinEarnings = 2,
    Skin = 3,
}
