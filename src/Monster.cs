using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.EventCenterController;

[Serializable]
public class MonsterObj
{
    public List<Monster> monster;
}

[Serializable]
public class Monster
{
    public int ID;//自增ID
    public string Name;//名称
    public string Time;//持续时间，                                                                             0为一直持续
    public int Type;//1：寂静，2：无敌，3：免疫，4：暗雾 5种植物 6回收 7保底的爆炸 8超码精英怪 9普通boss 10究极boss 11熔岩怪
    public int Atk;//伤害
    public int Hp;//血量
    public int[] CallBoss;//召唤boss
    public string[] CallTime;//多少时间召唤
    public int Buff;//关卡buff ，0为无，
    public string Power;//获得性能      
    public string Modle;//模型    
    public string Icon;//技能Icon

    public static MonsterObj monsterObj;

    /// <summary>
    /// Loads on every call and replaces any earlier table, unlike Mission.LoadData.
    /// </summary>
    public static void LoadData()
    {
        monsterObj = JsonUtility.FromJson<MonsterObj>(FileManager.LoadJsonCfg("Monster"));
    }

    public static List<Monster> GetAllData()
    {
        return monsterObj.monster;
    }

    public static Monster GetMonsterObjByID(int ID)
    {
        // Returns null when no row has this ID; throws if the ID is duplicated.
        return monsterObj.monster.Where(a => a.ID == ID).SingleOrDefault();
    }

    public static string GetMonPreByID(int ID)
    {
        // Unlike GetMonsterObjByID, an unknown ID throws here, because .Modle is read from a null
        // result.
        return monsterObj.monster.Where(a => a.ID == ID).SingleOrDefault().Modle;
    }
}
