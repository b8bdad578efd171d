/*
 * Loads the GameSetting config table into a static wrapper and serves each row's Value string by
 * its ID.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class GameSettingObj
{
    public List<GameSetting> gameSetting;
}

[System.Serializable]
public class GameSetting
{
    public int ID;				// ID
    public string Des;				// 描述
    public string Value;		    //数值

    public static GameSettingObj gameSettingObj;   //GameSetting表单个数据集合

    /// <summary>
    /// 初始化一个数据列表
    /// </summary>
    public static void LoadData()
    {
        gameSettingObj = JsonUtility.FromJson<GameSettingObj>(FileManager.LoadJsonCfg("GameSetting"));
    }

    public static string GetValueByID(int id)
    {
        // When no row matches, an error is logged and the string "0" is returned, so callers
        // parsing it as a number get zero; a duplicate ID makes SingleOrDefault throw.
        GameSetting ms = gameSettingObj.gameSetting.SingleOrDefault(a => a.ID == id);
        if (ms == null)
        {
            Debug.LogErrorFormat("未查询到id为{0}的数据", id);
            return "0";
        }
        return ms.Value;
    }
}
