/// <summary>
/// Values run 1 to 17 without gaps; zero matches no panel, so an unset id names none.
/// </summary>
public enum UIPanelEnum
{
    CoinRewardPanel = 1,//获得物品界面
    CurrencyPanel = 2,//获取金钱和红钞UI界面
    GrowthPanel = 3,//国王强化界面
    LevelPanel = 4,//主界面储存位界面
    MainPanel = 5,//主界面界面
    MenuePanel = 6,//主菜单界面
    GamePanel = 7,//游戏图层
    DefeatPanel = 8,//游戏失败界面
    SettlementPanel = 9,//游戏结算界面
    WaitPanel = 10,//等待界面
    SettingPanel = 11,//设置界面
    TaskPanel = 12,//任务界面
    AchPanel = 13,//成就界面
    SignPanel = 14,//签到界面
    TurnTablePanel = 15,//转盘界面
    RewardGetPanel = 16,//通用奖励领取界面
    PowerPanel = 17,//体力购买界面
}
