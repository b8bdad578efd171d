/*
 * Holds the player's current level progress and upgrade levels as a lazily created singleton whose
 * values Init loads from DataMgr. Init reads the saved levels, fills the needle data and the
 * level's Map_Set, then broadcasts OnMapSetInit. StartGame must come after Init, because it clones
 * map_Set and counts the germs to kill from its waves. AddLevel advances and saves the level and
 * reloads map_Set, while AddCurrentLevelGetCoin grows the run's coin reward as a decimal digit
 * string.
 */
using Assets.Scripts.EventCenterController;
using UnityEngine;



//当前关卡信息
public class CurrentLevelData
{
    private static CurrentLevelData currentLevelData;
    public static CurrentLevelData instance
    {
        get {
            if (currentLevelData == null)
            {
                currentLevelData = new CurrentLevelData();
            }
            return currentLevelData;
        }
        private set {
            currentLevelData = value;
        }
    }



    /// <summary>
    /// Saved under NormalKeysEnum.CurLevel; AddLevel raises it by one and saves it again.
    /// </summary>
    public int currentLevelId;//当前关卡的id,初始为零

    public Map_Set map_Set;//当前关卡Map_Set数据

    /// <summary>
    /// Replaced by a new Clone() of map_Set at every StartGame call.
    /// </summary>
    public Map_Set curMap_Set;//当前关卡Map_Set数据  副本

    public bool isBossLevel;//是不是boss关

    /// <summary>
    /// A sum of monster Hp on boss levels, or a sum of wave Amounts on other levels; see StartGame.
    /// </summary>
    public int totalGermCount;//本关细菌总个数

    public int curGermCount;//本关剩余细菌个数


    /// <summary>
    /// Coins earned this run, kept as a string of decimal digits so MoneyTools can add past the
    /// range of long; StartGame resets it to "0".
    /// </summary>
    public string canGetCoins="0";


    public int energirLevel;//能量等级
    public int needleLevel;//注射器等级

    public int currentUseNeedleId;//当前使用的注射器

    public int coinLevel;//金币等级


    public Grow curNeedleGrow;//当前使用的注射器对应的数据

    public bool isDefeate;
    public void Init()
    {
        currentLevelId = DataMgr.GetInt(NormalKeysEnum.CurLevel.ToString(), 0);

        energirLevel = DataMgr.GetInt(NormalKeysEnum.EnergirLevel.ToString(), 0);
        needleLevel = DataMgr.GetInt(NormalKeysEnum.NeedleLevel.ToString(), 0);
        coinLevel = DataMgr.GetInt(NormalKeysEnum.CoinLevel.ToString(), 0);
        // A saved level of zero calls Grow.AddLevel for that growth type; zero is also the default
        // when nothing is saved.
        if (energirLevel==0)
        {
            Grow.AddLevel(GrowthEnum.EnergirGrowth);
        }
        if (needleLevel==0)
        {
            Grow.AddLevel(GrowthEnum.NeedleGrowth);
        }
        if (coinLevel==0)
        {
            Grow.AddLevel(GrowthEnum.CoinGrowth);
        }
        // Looks up needle data with needleLevel as read above; its NeedleID becomes the default
        // needle when no CurrentUseNeedleId is saved.
        curNeedleGrow = Grow.GetValueByTypeAndLevel(GrowthEnum.NeedleGrowth, needleLevel);
        //设置当前的注射器
        currentUseNeedleId = DataMgr.GetInt(NormalKeysEnum.CurrentUseNeedleId.ToString(), curNeedleGrow.NeedleID);

        map_Set = Map_Set.GetDataByLevel(currentLevelId);

        MEventCenter.Broadcast(MEventType.OnMapSetInit);
    }
    public void StartGame()
    {
        TalkingDataSDK.instance.ExcuteTalkingDataFun(ExcuteTypeEnum.OnMission, new MissionModel()
        {
            missionEnum = MissionStatusEnum.begin,
            missionId = this.currentLevelId.ToString(),
        });

        // Per-run state is reset here, so a restarted level begins from zero germs and "0" coins.
        isDefeate = false;
        totalGermCount = 0;
        curGermCount = 0;
        canGetCoins = "0";
        curMap_Set = (Map_Set)this.map_Set.Clone();
        isBossLevel = CheckIsBosslevel(map_Set);

        //依据当前的管卡 store当前的population
        
        for (int i = 0; i < map_Set.Mon_WellenID.Length; i++)
        {

            int wellenID = map_Set.Mon_WellenID[i];
            Wellen wellen = Wellen.GetDataByID(wellenID);
            // Boss levels count hit points, so a wave with two monsters of Hp 50 and 30 adds 80.
            if (isBossLevel)
            {
                //如果是boss关

                for (int j = 0; j < wellen.MonID.Length; j++)
                {
                    Monster monster = Monster.GetMonsterObjByID(wellen.MonID[j]);
                    totalGermCount += monster.Hp;
                }
                
            }
            else
            {

                // Other levels add Amount only for Type 1 waves, and waves of any other type add
                // nothing. For example, Type 1 waves of Amount 10 and 5 give 15.
                if (wellen.Type == 1)
                {
                    //普通波计算总数
                    totalGermCount += wellen.Amount;
                }





            }
        }
        curGermCount = totalGermCount;
    }

    public void AddLevel()
    {
        // Completion is reported only when the run was not lost, but the level still advances and
        // is saved either way.
        if (!instance.isDefeate)
        {
            TalkingDataSDK.instance.ExcuteTalkingDataFun(ExcuteTypeEnum.OnMission, new MissionModel()
            {
                missionEnum = MissionStatusEnum.completed,
                missionId = CurrentLevelData.instance.currentLevelId.ToString(),
            });

        }
       currentLevelId++;

        DataMgr.SaveInt(NormalKeysEnum.CurLevel.ToString(), currentLevelId);

        map_Set = Map_Set.GetDataByLevel(currentLevelId);

        MEventCenter.Broadcast(MEventType.OnMapSetInit);


        Mission.TaskTimesChange(MissionTypeEnum.OnSucceed, 1);
        Mission.AchTimesChange(MissionTypeEnum.OnSucceed, 1);

    }

    /// <summary>
    /// 添加当前关卡可获得的金币
    /// 最开始发射的针中子弹包含的金币
    /// </summary>
   
    public void AddCurrentLevelGetCoin(string amount)
    {
        // The amount is scaled by map_Set.Award[1] through TwoMultiply, which accepts decimals and
        // drops the fraction: "1.5" times "3" gives 45 / 10 = "4".
        string coins = MoneyTools.TwoMultiply(map_Set.Award[1], amount);

        canGetCoins = MoneyTools.longadd(canGetCoins, coins);

        MEventCenter.Broadcast(MEventType.OnGameRewardChange);

    }

    //更换注射器皮肤
    public void ChangeUseNeedleSkin(int itemId)
    {
       
        // Saving and broadcasting happen only on a real change, so picking the skin already in use
        // does nothing.
        if (currentUseNeedleId!= itemId)
        {
            currentUseNeedleId = itemId;
            DataMgr.SaveInt(NormalKeysEnum.CurrentUseNeedleId.ToString(), currentUseNeedleId);
            MEventCenter.Broadcast(MEventType.OnUseNeedleSkinChanged);
        }

    }

    /// <summary>
    /// Returns true as soon as any wave of map_Set has Type 3; a level with no waves is not a boss
    /// level.
    /// </summary>
    bool CheckIsBosslevel(Map_Set _map_Set)
    {
        
        bool _isBossLevel = false;
        //判断 map_Set 里面的Mon_WellenID波次类型是不是为3，如果是 则为boss关
        for (int i = 0; i < map_Set.Mon_WellenID.Length; i++)
        {
            Wellen wellen = Wellen.GetDataByID(map_Set.Mon_WellenID[i]);
            if (wellen.Type == 3)
            {
                _isBossLevel = true;
                break;
            }
        }
        return _isBossLevel;
    }
}
