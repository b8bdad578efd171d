public enum GameStatus
{
    /// <summary>
    /// None is -1, so default(GameStatus), which is zero, is Fightting, not None.
    /// </summary>
    None = -1,//无状态
    Fightting = 0,//游戏中
    Revive = 1,//复活界面内
    Settlement = 2,//结算中
}
