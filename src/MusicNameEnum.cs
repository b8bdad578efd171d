/// <summary>
/// Internal, so only this assembly can use it; numbering starts at 1, so zero names no cue.
/// </summary>
internal enum MusicNameEnum
{
    vf_main_bgm_01 = 1,//主界面音乐
    vf_fight_bgm_01 = 2,//战斗音乐
    vf_fight_fail_02 = 3,//战斗失败音效
    vf_fight_win_01 = 4,//战斗胜利音效
    vf_player_shoot_normal_01 = 5,//射击子弹音效
    vf_monster_die_01 = 6,//打死怪物音效
    button_01 = 7,//按键音效
    compound_01 = 8,//合并音效
    vf_fight_countdown_01 = 9,//战斗倒计时音效
    gold_03 = 10,//金币
    vf_diamonds = 11,//得到宝石钻石
}
