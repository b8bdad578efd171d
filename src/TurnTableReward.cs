/*
 * Holds the prize-wheel table, loaded from the "TurnTableRewards" JSON config on first access, and
 * picks a prize by weight.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.EventCenterController;

using System.Linq;

[Serializable]
public class TurnTableRewards
{
    public List<TurnTableReward> turnTableRewards;
}


[Serializable]
public class TurnTableReward
{
    public int ID;
    public int ItemId;   //获得Id，没有的话为0
    public float Rate;   //获得概率
    public string Des;   //文字表示
    public string RewardDes;   //任务描述
    public string Amount;   //获得数量
    public float TargetAngle;//目标停止角度

    public static TurnTableRewards turnTableRewardsObj;

    public static List<TurnTableReward> GetTurnTableRewardsList()
    {
        LoadData();
        return turnTableRewardsObj.turnTableRewards;
    }

    public static TurnTableReward GetTurnTableRewardByID(int ID)
    {
        LoadData();
        return turnTableRewardsObj.turnTableRewards.Where(a => a.ID == ID).SingleOrDefault();
    }

    public static TurnTableReward WeightRandomGetData()
    {
        // Only rows with ID below 7 take part, each with chance Rate over the sum of Rates.
        // Example: Rates 1, 3 and 6 sum to 10. A roll of 3.5 passes the running totals 1 and 4, so
        // the second row is picked.
        List<TurnTableReward> _turnTables = GetTurnTableRewardsList().Where(a => a.ID < 7).ToList();
        TurnTableReward selfData = null;
        float allRate = _turnTables.Sum(a => a.Rate);
        float randomNum = UnityEngine.Random.Range(0, allRate);
        allRate = 0;
        for (int i = 0; i < _turnTables.Count; i++)
        {
            allRate += _turnTables[i].Rate;
            // Because the test is <=, a roll exactly on a boundary picks the earlier row. With no
            // rows, the sum is 0 and the result is null.
            if (randomNum <= allRate)
            {
                selfData = _turnTables[i];
                break;
            }
        }
        return selfData;
    }


    private static void LoadData()
    {
        // The table loads only once; GetTurnTableRewardsList and GetTurnTableRewardByID both reuse
        // it afterwards.
        if (turnTableRewardsObj == null)
        {

            Debug.Log("读取游戏设置表");
            turnTableRewardsObj = JsonUtility.FromJson<TurnTableRewards>(FileManager.LoadJsonCfg("TurnTableRewards"));
        }
    }
}
