using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.EventCenterController;

[Serializable]
public class WellenObj
{
    public List<Wellen> wellen;
}

[Serializable]
public class Wellen
{
    public int ID;//自增ID
    public string Des;//描述
    public int[] MonID;//含怪物
    public int[] Rate;//概率
    public int Type;//类型 1随机 2随机3类型 3指定
    public int Amount;//总数量
    public string Space;//波次间隔
    public string Enemy_Drop;//怪物掉落 （boss备用奖励）

    public static WellenObj wellenObj;

    public static void LoadData()
    {
        // Reloads and replaces the table every time it is called.
        wellenObj = JsonUtility.FromJson<WellenObj>(FileManager.LoadJsonCfg("Wellen"));
    }

    public static List<Wellen> GetAllData()
    {
        return wellenObj.wellen;
    }

    public static Wellen GetDataByID(int ID)
    {
        return wellenObj.wellen.Where(a => a.ID == ID).SingleOrDefault();
    }

    /// <summary>
    /// Picks a monster by weight; Rate[i] is the weight for MonID[i], so both arrays must have the
    /// same length and order.
    /// </summary>
    public static int GetOneMonster(int _ID)
    {
        var wellen = wellenObj.wellen.Where(a => a.ID == _ID).SingleOrDefault();
        List<int> rateInt = new List<int>();
        foreach (var item in wellen.Rate)
        {
            rateInt.Add(item);
        }
        // Assumes RandomByWeight returns an index into rateInt.
        int roll = CommonTools.RandomByWeight(rateInt);
        return wellen.MonID[roll];
    }

    public static float GetEnemy_Drop(int BossId)
    {
        // Enemy_Drop is text in the table ("1.5") and must parse as a float whatever the device's
        // locale; an unknown ID or bad text throws.
        return float.Parse(wellenObj.wellen.Where(a => a.ID == BossId).SingleOrDefault().Enemy_Drop, System.Globalization.CultureInfo.InvariantCulture);
    }
}
