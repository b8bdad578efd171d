/*
 * Holds the upgrade table for the growth types and the rules for raising a level. LoadData fills
 * the static growObj from the "Grow" JSON config, and the lookups filter rows by Type, compared as
 * the GrowthEnum's int value, and by Level. AddLevel raises the matching level on
 * CurrentLevelData, saves it through DataMgr and sends a custom event. The check methods decide
 * whether an upgrade may go ahead, testing the cost through Item against the saved balances and
 * the level against the table's highest level.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class GrowObj
{
    public List<Grow> grow;
}

[System.Serializable]
public class Grow
{
    public int ID;              //ID
    public int Type;		    //类型（针管威力：1，大招威力：2 ，攻击频率：3，蓄能速度：4）
    public int Level;	        //等级(对应升级按钮上的等级)
    public string Des;			//描述
    public string Value;	    //数值
	//升级消耗的针筒碎片数量
	public int NeedleID;
    //升级消耗
    public string LevelUpExpend; 
    //强化成功概率（足够升级消耗的道具）
    public string Enough_Probability;
    //强化成功概率（不足够升级消耗的道具）
    public int NotEnough_Probability;
    //千分比
    public string Rate;
    

    public static GrowObj growObj;     //Grow表单个数据集合

    /// <summary>
    /// 初始化一个数据列表
    /// </summary>
    public static void LoadData()
    {
        growObj = JsonUtility.FromJson<GrowObj>(FileManager.LoadJsonCfg("Grow"));
    }

    /// <summary>
    /// 返回指定类型全部条目
    /// </summary>
    /// <param name="growthEnum"></param>
    /// <returns></returns>
    public static List<Grow> GetAllData(GrowthEnum growthEnum)
    {
        // Returns an empty list when no row has this type.
        return growObj.grow.Where(a => a.Type == (int)growthEnum).ToList();
    }

    /// <summary>
    /// 通过属性和等级获取一条数据
    /// </summary>
    /// <param name="growthEnum"></param>
    /// <param name="_Level"></param>
    /// <returns></returns>
    public static Grow GetValueByTypeAndLevel(GrowthEnum growthEnum, int _Level)
    {
        // Returns null when no row has this type and level pair, for example a level beyond the
        // top of the table; two rows with the same pair make SingleOrDefault throw.
        return growObj.grow.SingleOrDefault(a => a.Type == (int)growthEnum && a.Level == _Level);
    }

    /// <summary>
    /// 通过属性获取相同类型的数据
    /// </summary>
    /// <param name="growthEnum"></param>
    /// <returns></returns>
    public static List<Grow> GetValueByType(GrowthEnum growthEnum)
    {
        return growObj.grow.Where(a => a.Type == (int)growthEnum).ToList();
    }

    public static string GetAtkByLevel(int _level)
    {
        // Expects a NeedleGrowth row at this level; with none, gt is null and reading Value throws
        // a NullReferenceException.
        Grow gt = GetAllData(GrowthEnum.NeedleGrowth).SingleOrDefault(a => a.Level == _level);
        return gt.Value;
    }

    public static void AddLevel(GrowthEnum growthEnum)
    {
        // Only EnergirGrowth, NeedleGrowth and CoinGrowth are handled here; any other value
        // changes nothing and saves nothing.
        switch (growthEnum)
        {
            case GrowthEnum.EnergirGrowth:
                CurrentLevelData.instance.energirLevel++;
                DataMgr.SaveInt(NormalKeysEnum.EnergirLevel.ToString(), CurrentLevelData.instance.energirLevel);

                TalkingDataSDK.instance.ExcuteTalkingDataFun(ExcuteTypeEnum.OnCustomEvent, new CustomEventModel() { eventId = CustomEventIDEnum.state_developUlt, parameters = new Dictionary<string, object>() { { "蓄力槽等级", CurrentLevelData.instance.energirLevel } } });
                break;
            case GrowthEnum.NeedleGrowth:
                CurrentLevelData.instance.needleLevel++;
                // Only the needle branch also refreshes curNeedleGrow, and it has to follow the
                // increment to fetch the row for the new level; past the last level this lookup
                // yields null.
                CurrentLevelData.instance.curNeedleGrow = GetValueByTypeAndLevel(growthEnum, CurrentLevelData.instance.needleLevel);
                DataMgr.SaveInt(NormalKeysEnum.NeedleLevel.ToString(), CurrentLevelData.instance.needleLevel);

                TalkingDataSDK.instance.ExcuteTalkingDataFun(ExcuteTypeEnum.OnCustomEvent, new CustomEventModel() { eventId = CustomEventIDEnum.state_developGun, parameters = new Dictionary<string, object>() { { "针筒等级", CurrentLevelData.instance.needleLevel } } });
                break;
            case GrowthEnum.CoinGrowth:
                CurrentLevelData.instance.coinLevel++;
                DataMgr.SaveInt(NormalKeysEnum.CoinLevel.ToString(), CurrentLevelData.instance.coinLevel);

                TalkingDataSDK.instance.ExcuteTalkingDataFun(ExcuteTypeEnum.OnCustomEvent, new CustomEventModel() { eventId = CustomEventIDEnum.state_developAwait, parameters = new Dictionary<string, object>() { { "金币收益等级", CurrentLevelData.instance.coinLevel } } });
                break;
        }
    }

    public static bool CheckIsAdAddLevel(Grow _grow)
    {
        bool b = false;
        if (CheckIsEnoughCostItem(_grow))
        {
            // Seeds Unity's random generator with Time.time rounded to an int. The upgrade then
            // succeeds when a draw in 0 to 1 is below Enough_Probability, which is parsed with the
            // invariant culture so "0.6" reads the same under any locale. For example, 0.6 passes
            // a draw of 0.4 and fails a draw of 0.7.
            Random.InitState(System.Convert.ToInt32(Time.time));
            if (Random.Range(0f, 1f) < float.Parse(_grow.Enough_Probability, System.Globalization.CultureInfo.InvariantCulture))
            {
                b = true;
            }
            else
            {
                b = false;
            }
        }
        else
        {
            // Without enough items no draw is made. NotEnough_Probability works as a switch: 0 or
            // less refuses the upgrade, and 1 or more always allows it.
            if (_grow.NotEnough_Probability < 1)
            {
                b = false;
            }
            else
            {
                b = true;
            }
        }
        return b;
    }

    public static bool CheckIsEnoughCostItem(Grow _grow)
    {
        // LevelUpExpend holds "itemId,amount". The first part is parsed as the item ID, and the
        // amount is passed on as a string for CheckItemIsEnough to read per currency. A value with
        // no comma makes expend[1] throw.
        string[] expend = _grow.LevelUpExpend.Split(',');
        int itemId = int.Parse(expend[0]);
        string amount = expend[1];
        return Item.CheckItemIsEnough(itemId, amount);
    }

    public static bool CheckIsMaxLevel(Grow _grow)
    {
        // The top level is the largest Level among rows of the same Type, so any Grow at or above
        // it counts as maxed and no further upgrade row exists.
        int maxLevel = GetValueByType((GrowthEnum)_grow.Type).Max(a => a.Level);
        return _grow.Level >= maxLevel;
    }
}
