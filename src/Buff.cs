/*
 * Holds the Buff config table: LoadData parses the "Buff" JSON config into the static buffObj
 * wrapper, and GetOneBuffByID looks up one row by its ID.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class BuffObj
{
    public List<Buff> buff;
}

[System.Serializable]
public class Buff
{
    public int ID;                  //ID
    public int Type;                //属性
    public string Des;              //描述
    public string Value;            //数值
    public string Time;             //buff持续时间
    public string Modle;		    //特效

    public static BuffObj buffObj;       //buf表中单个物品信息集合

    /// <summary>
    /// 初始化buff列表
    /// </summary>
    public static void LoadData()
    {
        buffObj = JsonUtility.FromJson<BuffObj>(FileManager.LoadJsonCfg("Buff"));
    }

    /// <summary>
    /// 通过ID获取一条buff数据
    /// </summary>
    /// <param name="_ID"></param>
    public static Buff GetOneBuffByID(int _ID)
    {
        // Returns null when no row has the ID, and SingleOrDefault throws when two rows share it;
        // buffObj is null until LoadData has run.
        return buffObj.buff.SingleOrDefault(a => a.ID == _ID);
    }
}
