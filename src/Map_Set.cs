/*
 * Holds the level table: LoadData fills the private static mapObj from the "Map_Set" JSON config,
 * and rows are returned whole or by ID, which GetDataByLevel treats as the level number.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class map_SetObj
{
    public List<Map_Set> map_Set;
}
[System.Serializable]
 public class Map_Set : System.ICloneable
{
    public int ID;				    // ID
    public string Des;				// 描述
    public int[] NeedleOrder;       // 出场顺序
    public int[]  Mon_WellenID;      // 怪物ID
    public string[] Mon_WellenSpace; // 怪物出现波数
    public int Hp;					// 怪物血量
    public string ReliveTime;		// 怪物复活时间
    public string ReliveCount;		// 怪物复活数量
    public string[] Award;			// 奖励ID
    public string ADRate;			// 概率掉落广告道具概率
    public string BG;				// 背景美术资源

    private static map_SetObj mapObj;   //Map_Set表单个数据集合

    /// <summary>
    /// 初始化一个数据列表
    /// </summary>
    public static void LoadData()
    {
        mapObj = JsonUtility.FromJson<map_SetObj>(FileManager.LoadJsonCfg("Map_Set"));
    }

    /// <summary>
    /// 返回全部数据
    /// </summary>
    /// <returns></returns>
    public static List<Map_Set> GetAllData()
    {
        return mapObj.map_Set;
    }

    /// <summary>
    /// 通过关卡获取数据
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public static Map_Set GetDataByLevel(int level)
    {
        // Returns null when no row has this ID, and throws when two rows share it.
        return mapObj.map_Set.SingleOrDefault(a => a.ID == level);
    }

    public object Clone()
    {
        // MemberwiseClone is shallow: the clone shares its arrays with the table row, so changing
        // an element of NeedleOrder, Mon_WellenID, Mon_WellenSpace or Award on a copy also changes
        // the row.
        return this.MemberwiseClone();
    }
}
