/// <summary>
/// 小鱼颜色对应子弹
/// </summary>
public enum BulletTypeEnum
{
    /// <summary>
    /// Values 1 to 6 line up with PlayerTypeEnum, e.g. player_bullet_redblue01 and blue_red are
    /// both 4; Normal is the default.
    /// </summary>
    Normal = 0,//白色

    player_bullet_red01 = 1,//红 红色

    player_bullet_yellow01 = 2,//粉 黄色

    player_bullet_blue01 = 3,//蓝 蓝色

    player_bullet_redblue01 = 4,//橙 红蓝

    player_bullet_yellowblue01 = 5,//绿 黄蓝

    player_bullet_yellowred01 = 6,//紫 黄红
}
