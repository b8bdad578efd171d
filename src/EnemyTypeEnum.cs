/// <summary>
/// 大鱼 彩金鱼 天神 敌人 
/// </summary>
public enum EnemyTypeEnum
{
    /// <summary>
    /// Boss has no explicit value and so takes 0; values 9 and 13 to 19 are unused.
    /// </summary>
    Boss,

    mon_grem_red = 1,//普通鱼类型以蓝色起头

    mon_grem_yellow = 2,

    mon_grem_blue = 3,

    mon_grem_yellowred = 4,

    mon_grem_redblue = 5,

    mon_grem_yellowblue = 6,
    
    buff = 7,

    Monster = 8,
    
    buff_ShengMing = 10,//增加生命
    buff_BaXiang = 11,//全屏炸弹
    buff_ZhanXing = 12,//全屏气泡
    
    buff_LieXing = 20,//增加火力
    buff_BianXing = 21,//增加子弹数量
}
