/*
 * Holds the item table and applies currency gains and costs to the saved player data. LoadData
 * fills the static itemObj from the "Item" JSON config, and the cost methods look up the row by ID
 * first. GetOrCostItem passes Currency items on to ExcuteCurrency, which picks the store by
 * Type_Child: gold is kept as a string and changed through MoneyTools, while jewels, power and
 * cups are ints in DataMgr. CheckItemIsEnough holds the balance test used by Grow and by the cost
 * branches, and each change is broadcast through MEventCenter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets.Scripts.EventCenterController;

[System.Serializable]
public class ItemObj
{
    public List<Item> item;
}

[System.Serializable]
public class Item
{
    public int ID;              //ID
    public string Name;         //物品名称
    public string Des;          //描述
    public int Type;            //物品类型（道具：0）
    public int Type_Child;      //道具类型子类（金币：1，乐园币：2， 体力：3，成就点：4）
    public string[] ChildItemID;//奖励物品ID（0标识由子类型决定，否则为具体的日期）
    public string Modle;		//模型
    public string Icon;			//Icon图片

    public static ItemObj itemObj;       //物品表中单个物品信息集合

    /// <summary>
    /// 初始按化一个物品列表
    /// </summary>
    public static void LoadData()
    {
        itemObj = JsonUtility.FromJson<ItemObj>(FileManager.LoadJsonCfg("Item"));
    }

    /// <summary>
    /// 返回所有
    /// </summary>
    /// <returns></returns>
    public static List<Item> GetAllData()
    {
        return itemObj.item;
    }

        /// <summary>
    /// 通过类型获取到物品信息集合
    /// </summary>
    /// <param name="_Type"></param>
    /// <returns></returns>
    public static List<Item> GetDataByType(ItemTypeEnum _Type)
    {
        // Compares against the enum's int value and returns an empty list when nothing matches.
        return itemObj.item.Where(a => a.Type == (int)_Type).ToList();
    }

    /// <summary>
    /// 根据ID获取到物品信息
    /// </summary>
    /// <param name="_id"></param>
    public static Item GetDataByID(int _id)
    {
       // Returns null for an unknown ID; GetOrCostItem and CheckItemIsEnough read item.Type
       // straight away, so an unknown ID throws in those methods.
       return itemObj.item.SingleOrDefault(a => a.ID == _id);
    }

    /// <summary>
    /// 货币发放与消耗方法
    /// </summary>
    /// <param name="itemId">物品ID</param>
    /// <param name="amount">数量</param>
    /// <param name="itemExcuteType">发放或消耗</param>
    /// <param name="sender">发送事件的物体</param>
    public static bool GetOrCostItem(int itemId, string amount, ItemExcuteType itemExcuteType, Transform sender = null, RewardGetPanelSourcesEnum sources = RewardGetPanelSourcesEnum.dailyTask)
    {
        bool canExcute = false;                                  //是否具备执行条件
        Item item = GetDataByID(itemId);
        // Only Currency items are acted on; any other type returns false and leaves the saved data
        // unchanged.
        switch (item.Type)
        {
            default:
                break;
            case (int)ItemTypeEnum.Currency:
                canExcute = ExcuteCurrency(item, amount, itemExcuteType, sender , sources);
                break;

        }
        return canExcute;
    }

    /// <summary>
    /// 检查指定物品数量是否足够消耗
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="amount"></param>
    public static bool CheckItemIsEnough(int itemId, string amount)
    {
        // Starts as true, so non-currency items and currency subtypes other than 1 to 3 always
        // count as affordable.
        bool canCost = true;
        Item item = GetDataByID(itemId);
        switch (item.Type)
        {
            default:
                break;
            case (int)ItemTypeEnum.Currency:
                if (item.Type_Child == 1)
                {
                    // Gold is compared as a numeric string: MoneyTools.longsub works out the
                    // balance minus the cost, and a result containing '-' is taken as a shortfall.
                    if (MoneyTools.longsub(DataMgr.GetString(NormalKeysEnum.Gold.ToString()), amount).Contains('-'))
                    {
                        canCost = false;
                    }
                }
                else if (item.Type_Child == 2)
                {
                    // Jewel and power are stored as ints, and int.Parse throws if amount is not a
                    // whole number.
                    if (DataMgr.GetInt(NormalKeysEnum.Jewel.ToString()) < int.Parse(amount))
                    {
                        canCost = false;
                    }
                }
                else if (item.Type_Child == 3)
                {
                    if (DataMgr.GetInt(NormalKeysEnum.Power.ToString()) < int.Parse(amount))
                    {
                        canCost = false;
                    }
                }
                break;
        }
        return canCost;
    }

    /// <summary>
    ///  执行货币逻辑
    /// </summary>
    /// <param name="_item"></param>
    /// <param name="amount"></param>
    /// <param name="itemExcuteType"></param>
    /// <param name="sender"></param>
    private static bool ExcuteCurrency(Item _item, string amount, ItemExcuteType itemExcuteType, Transform sender = null, RewardGetPanelSourcesEnum sources = RewardGetPanelSourcesEnum.dailyTask)
    {
        // Adds always keep this true; it turns false only when a gold, jewel or power cost finds
        // the balance too low.
        bool canExcute = true;          //是否具备执行条件
        if (_item.Type_Child == 1)
        {
            string gold = DataMgr.GetString(NormalKeysEnum.Gold.ToString());
            if (itemExcuteType == ItemExcuteType.add)
            {
                gold = MoneyTools.longadd(gold, amount);
            }
            else
            {
                // Each cost branch checks the balance again through CheckItemIsEnough before
                // subtracting, so a refused cost leaves the stored value as it was.
                if (CheckItemIsEnough(_item.ID,amount))
                {
                    gold = MoneyTools.longsub(gold, amount);
                }
                else
                {
                    canExcute = false;
                }
            }
            // The balance is saved and broadcast even when a cost was refused; in that case the
            // unchanged value is written back.
            DataMgr.SaveString(NormalKeysEnum.Gold.ToString(), gold);
            // OnGoldChanged carries the new gold string and whatever sender the caller passed in,
            // which may be null.
            MEventCenter.Broadcast(MEventType.OnGoldChanged, gold, sender);
        }
        if (_item.Type_Child == 2)
        {
            int jewel = DataMgr.GetInt(NormalKeysEnum.Jewel.ToString());
            if (itemExcuteType == ItemExcuteType.add)
            {
                jewel += int.Parse(amount);
                // Only jewel gains are reported as rewards, and the source enum's name is used as
                // the reason.
                TalkingDataSDK.instance.ExcuteTalkingDataFun(ExcuteTypeEnum.OnRewrad, new RewardVirtualCurrencyModel() { amount = double.Parse(amount), reason = sources.ToString() });
            }
            else
            {
                if (CheckItemIsEnough(_item.ID, amount))
                {
                    jewel -= int.Parse(amount);
                    // Spending jewels also advances the OnSaleJewel achievement count by the
                    // amount spent.
                    Mission.AchTimesChange(MissionTypeEnum.OnSaleJewel, int.Parse(amount));
                    // The spend is reported as one purchase whose price is the jewel amount.
                    TalkingDataSDK.instance.ExcuteTalkingDataFun(ExcuteTypeEnum.OnPurchase, new PurchaseVirtualCurrencyModel() { amount = 1, amountPrice = double.Parse(amount), reason = sources.ToString() });

                }
                else
                {
                    canExcute = false;
                }
            }
            DataMgr.SaveInt(NormalKeysEnum.Jewel.ToString(), jewel);
            MEventCenter.Broadcast(MEventType.OnJewelChanged, jewel, sender);
        }
        if (_item.Type_Child == 3)
        {
            // Power follows the same add-or-check pattern as jewels and broadcasts OnChangePower
            // with the new total.
            int power = DataMgr.GetInt(NormalKeysEnum.Power.ToString());
            if (itemExcuteType == ItemExcuteType.add)
            {
                power += int.Parse(amount);
            }
            else
            {
                if (CheckItemIsEnough(_item.ID,amount))
                {
                    power -= int.Parse(amount);
                }
                else
                {
                    canExcute = false;
                }
            }
            DataMgr.SaveInt(NormalKeysEnum.Power.ToString(), power);
            MEventCenter.Broadcast(MEventType.OnChangePower, power, sender);
        }
        if(_item.Type_Child == 4)
        {
            int cups = DataMgr.GetInt(NormalKeysEnum.Cups.ToString());
            if (itemExcuteType == ItemExcuteType.add)
            {
                DataMgr.SaveInt(NormalKeysEnum.Cups.ToString(),cups+ int.Parse(amount));
                // 任务成就系统挂钩
                Mission.TaskTimesChange(MissionTypeEnum.OnCups, int.Parse(amount));
                Mission.AchTimesChange(MissionTypeEnum.OnCups, int.Parse(amount));
            }
            else
            {
                // Cups do their own balance check: a cost above the balance is only logged, leaves
                // the count as it was, and does not change the returned flag.
                if (cups >= int.Parse(amount))
                {
                    DataMgr.SaveInt(NormalKeysEnum.Cups.ToString(), cups - int.Parse(amount));
                }
                else
                {
                    Debug.Log("成就点不足");
                }
            }
        }
        return canExcute;
    }
}
