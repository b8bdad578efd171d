/*
 * Runs the idle coin reward: it turns the coin growth level into a per-second rate, accrues coins
 * from the saved last-claim server time, caps the total, and fills a progress bar over one growth
 * cycle. OnEnable loads the rate and, if server time is already available, calls CalculateAward,
 * which reschedules itself every cycleSeconds through Invoke. A claim saves the current server
 * time as the new last-claim time and recalculates, so accrual restarts from zero. OnDisable
 * cancels the pending Invoke and the server-time listener, while the status and growth listeners
 * live from Awake to OnDestroy.
 */
using DG.Tweening;
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 挂机领取界面脚本
/// </summary>
public class CoinRewardPanel : UIPanelBase
{

    public Button coinGetBtn;//挂机界面领取按钮
    public Text awardTxt;//挂机收益
    public Image progressIma;//进度条炎

    private float cycleSeconds;//每次领取的时间
    private float nowPer = 0;//进度条炎的长度
    private float coinAmount;
    private string perCoinAmount;//每秒钟的收益
    private string des = "金币收益";
    private string awardAmount = "0";//收益金币
    private RewardGetPanel rewardGetPanel;
    private Item item;
    private void Awake()
    {
        OptionBtn();
        Assets.Scripts.EventCenterController.MEventCenter.AddListener<GameStatus>(Assets.Scripts.EventCenterController.MEventType.OnChangeGameStatus, OnChangeGameStatus);
        Assets.Scripts.EventCenterController.MEventCenter.AddListener(Assets.Scripts.EventCenterController.MEventType.OnCointGrowthLevelUp, SetGrowthData);
    }

    private void OnEnable()
    {
        Assets.Scripts.EventCenterController.MEventCenter.AddListener(Assets.Scripts.EventCenterController.MEventType.OnGetServerTimeSucc, CalculateAward);
        SetGrowthData();
        if (ServerTime.instance.getTimeIsSucc)
        {
            CalculateAward();
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Skips the division while cycleSeconds is 0. nowPer is reset by every CalculateAward, so
        // the bar fills once per cycle.
        if (!cycleSeconds.Equals(0))
        {
            nowPer += Time.deltaTime;
            progressIma.fillAmount = nowPer / cycleSeconds;
        }
    }
    /// <summary>
    /// 设置btn功能
    /// </summary>
    private void OptionBtn()
    {
        coinGetBtn.onClick.AddListener(() =>
        {
            TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.btn_awaitAward_yes);
            AudioController.Instance.OnBtnClickSound();
            if (ServerTime.instance.getTimeIsSucc && !awardAmount.Equals("0"))
            {
                // When "award minus setting 200" contains a minus sign, the award is below that
                // limit, and the coins (item 1) are granted directly without the reward panel.
                string limitAmount = GameSetting.GetValueByID(200);
                limitAmount = MoneyTools.longsub(awardAmount, limitAmount);
                if (limitAmount.Contains("-"))
                {
                    Item.GetOrCostItem(1, awardAmount, ItemExcuteType.add, coinGetBtn.transform);
                    ChangeAwardInfo();
                    return;
                }
                var limitRate = float.Parse(GameSetting.GetValueByID(201), CultureInfo.InvariantCulture);
                // Setting 201 is the chance (0 to 1) that the reward panel opens.
                if (UnityEngine.Random.Range(0f, 1f) < limitRate)
                {
                    var uiGo = UIManager.instance.ShowUIPanel(UIPanelEnum.RewardGetPanel.ToString());
                    rewardGetPanel = uiGo.GetComponent<RewardGetPanel>();
                    rewardGetPanel.InitData(item, awardAmount, des, RewardGetPanelSourcesEnum.offlineReward);
                    // The reward panel reports completion through this callback, and only then is
                    // the claim time reset.
                    rewardGetPanel.onFinishAction = () => {
                        ChangeAwardInfo();
                    };
                    TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.state_awaitAward_enter);
                    return;
                }
                ChangeAwardInfo();
            }
        });
    }

    /// <summary>
    /// 更改下一次收益信息
    /// </summary>
    private void ChangeAwardInfo()
    {
        DataMgr.SaveString(NormalKeysEnum.LastGetAwardTime.ToString(), ServerTime.instance.GetDateTime().ToString());
        // Cancelling first drops the pending scheduled run, so the CalculateAward call below
        // starts a single fresh cycle rather than a second parallel one.
        CancelInvoke("CalculateAward");
        CalculateAward();
    }

    private void OnChangeGameStatus(GameStatus _gameStatus)
    {
        if (_gameStatus == GameStatus.Fightting)
        {
            CloseFun();
        }
    }

    /// <summary>
    /// 计算收益
    /// </summary>
    private void CalculateAward()
    {
        progressIma.fillAmount = 0;
        nowPer = 0;
        double nowTime = ServerTime.instance.GetDateTime();//当前时间
        string time = DataMgr.GetString(NormalKeysEnum.LastGetAwardTime.ToString(), "");//上次领取的时间
        // On the first run the last-claim time is saved as now, so the initial award is zero.
        if (time == "")
        {
            time = nowTime.ToString();
            DataMgr.SaveString(NormalKeysEnum.LastGetAwardTime.ToString(), time);
        }

        double lastTime = Convert.ToInt64(time);
        string maxMoneyStr = GameSetting.GetValueByID(50);

        // The award is based on the per-second rate and the seconds since the last claim, and both
        // are passed to MoneyTools as strings.
        awardAmount = MoneyTools.TwoMultiply(perCoinAmount, (nowTime - lastTime).ToString());

        // A minus sign in "max minus award" means the award exceeds setting 50, so it is clamped
        // to that maximum.
        if (MoneyTools.longsub(maxMoneyStr, awardAmount).Contains("-"))
        {
            awardAmount = maxMoneyStr;
        }
        ShowAward();
        Invoke("CalculateAward", cycleSeconds);
    }

    /// <summary>
    /// 显示收益
    /// </summary>
    private void ShowAward()
    {
        awardTxt.text = MoneyTools.GetValue(awardAmount);
        // Keeps an open reward panel's amount in step with each recalculation.
        if (rewardGetPanel != null) {
            rewardGetPanel.InitData(item, awardAmount, des, RewardGetPanelSourcesEnum.offlineReward);
        }
    }

    private void SetGrowthData()
    {
        int level = CurrentLevelData.instance.coinLevel;
        string[] strs = null;
        Grow grow = Grow.GetValueByTypeAndLevel(GrowthEnum.CoinGrowth, level);
        if (grow != null)
        {
            // Grow.Value has the form "cycleSeconds,coinAmount". For "10,50" the cycle is 10 s and
            // the rate string is "5.00" (50 / 10, formatted to two decimals in the invariant
            // culture).
            strs = grow.Value.Split(',');
            cycleSeconds = float.Parse(strs[0]);
            coinAmount = float.Parse(strs[1]);
            perCoinAmount = (coinAmount / cycleSeconds).ToString("0.00", CultureInfo.InvariantCulture);
            return;
        }
        // When no growth row exists for the level, a 1 s cycle and a zero rate keep Update's
        // division and the award well defined.
        cycleSeconds = 1;
        coinAmount = 0;
        perCoinAmount = "0";
    }

    public override void CloseFun()
    {
        TweenHideOrShow(coinGetBtn.transform, false, 1f, 250f, TweenType.up).OnComplete(() => {
            Destroy(gameObject);
        });
    }
    public override void ShowFun()
    {
        TweenHideOrShow(coinGetBtn.transform, true, 1, 250, TweenType.up);
        // The coin item is loaded here, so the reward panel only receives a loaded item once
        // ShowFun has run.
        item = Item.GetDataByID(1);
    }


    private void OnDisable()
    {
        CancelInvoke("CalculateAward");
        Assets.Scripts.EventCenterController.MEventCenter.RemoveListener(Assets.Scripts.EventCenterController.MEventType.OnGetServerTimeSucc, CalculateAward);
    }

    private void OnDestroy()
    {
        Assets.Scripts.EventCenterController.MEventCenter.RemoveListener<GameStatus>(Assets.Scripts.EventCenterController.MEventType.OnChangeGameStatus, OnChangeGameStatus);
        Assets.Scripts.EventCenterController.MEventCenter.RemoveListener(Assets.Scripts.EventCenterController.MEventType.OnCointGrowthLevelUp, SetGrowthData);
    }
}
