public enum UITypes
{
    /// <summary>
    /// GameCanvas is 0, so it is the default layer; values are explicit from 0 to 3.
    /// </summary>
    GameCanvas = 0,
    FirstCanvas = 1,   // 主界面层.  
    SecondsCanvas = 2,   // 活动界面层. 比较显眼 
    ThirdCanvas = 3,   // 弹窗层.
}
