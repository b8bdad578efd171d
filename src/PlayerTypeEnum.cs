/// <summary>
/// None is 0, and six colour types, including mixed pairs, take 1 to 6.
/// </summary>
public enum PlayerTypeEnum
{
    None = 0,
    red = 1,
    yellow = 2,
    blue = 3,
    blue_red = 4,
    blue_yellow = 5,
    red_yellow = 6,
}
