/*
 * The end-of-fight reward screen. Awake reads canGetCoins once and precomputes the ADRate
 * multiple. OnEnable reports kills to missions and clears GermCount. A claim, either plain or
 * after the AD6 video with ADRate as the multiplier, adds the item whose ID is Award[0]. It then
 * sets the game status to None, clears enemies, hides the needle effects and destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 结算面板
/// </summary>
public class SettlementPanel : UIPanelBase
{
    public Text rewardAmount;
    public Text doubleRewardAmount;
    public Button GetButton;
    public Button DoubleGetBtn;
    //奖励数
    private string awardStr;
    //双倍奖励数
    private string doubleAwardStr;

    /// <summary>
    /// Kills since the last settlement, counted up by GermDrop and reset here once counted.
    /// </summary>
    public static int GermCount;

    void Awake()
    {
        Init();
    }

    /// <summary>
    /// On the first enable this runs after Awake, so awardStr is already set for AwardIsNull.
    /// </summary>
    void OnEnable()
    {
        //杀怪成就
        if (CurrentLevelData.instance.curGermCount == 0)
        {
            AudioController.Instance.SoundPlay(MusicNameEnum.vf_fight_win_01.ToString(), 1f);
        }
        Mission.TaskTimesChange(MissionTypeEnum.OnKillGerm, GermCount);
        Mission.AchTimesChange(MissionTypeEnum.OnKillGerm, GermCount);
        // The count is cleared after reporting, so each kill is counted once.
        GermCount = 0;

        AwardIsNull();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        OptionUI();
        OptionBtn();
    }

    /// <summary>
    /// 初始化UI
    /// </summary>
    private void OptionUI()
    {
        awardStr = CurrentLevelData.instance.canGetCoins;
        rewardAmount.text = MoneyTools.GetValue(awardStr);
        // For example, awardStr "120" with ADRate "2" gives "240".
        doubleAwardStr = MoneyTools.TwoMultiply(awardStr, CurrentLevelData.instance.map_Set.ADRate);
        // A zero reward hides the video button.
        if (awardStr.Equals("0"))
        {
            DoubleGetBtn.gameObject.SetActive(false);
        }
        else
        {
            DoubleGetBtn.gameObject.SetActive(true);
            doubleRewardAmount.text = MoneyTools.GetValue(doubleAwardStr);
        }
    }

    /// <summary>
    /// 按钮绑定事件
    /// </summary>
    private void OptionBtn()
    {
        GetButton.onClick.AddListener(() =>
        {
            AudioController.Instance.OnBtnClickSound();
            GetReward(GetButton.transform);
            TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.btn_award_receive_normal);
        });

        DoubleGetBtn.onClick.AddListener(() =>
        {
            AD_SDK.instance.ShowVideo(ADPointEnum.AD6, () =>
            {
                AudioController.Instance.OnBtnClickSound();
                GetReward(DoubleGetBtn.transform, CurrentLevelData.instance.map_Set.ADRate);
                //打点 结算 广告
                TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.btn_award_receive_AD);
            });
        });
    }

    /// <summary>
    /// 领取
    /// </summary>
    /// <param name="sender">表现发起者</param>
    /// <param name="_time">如果是奖励双倍，给2，其余为1</param>
    private void GetReward(Transform sender,string _time="1")
    {
        // The first Award entry is parsed as the item ID, and int.Parse throws if it is not
        // numeric.
        int awardID = int.Parse(CurrentLevelData.instance.map_Set.Award[0]);
        // _time is ADRate on the video path and "1" otherwise.
        string getAmount = MoneyTools.TwoMultiply(awardStr, _time);
        // A zero amount skips the grant, but the fight still ends below.
        if (!getAmount.Equals("0"))
        {
            Item.GetOrCostItem(awardID, getAmount, ItemExcuteType.add,sender);
        }
        //改变游戏内状态
        Singleton<GameManager>.Instance.ChangeStatus(GameStatus.None);
        Singleton<EnemySpawn>.Instance.ClearEnemy();
        Singleton<NeedlePool>.Instance.ShowOrHideEffect(false);
        CloseFun();
    }

    /// <summary>
    /// 检查奖励是否为0
    /// </summary>
    private void AwardIsNull()
    {
        int awardID = int.Parse(CurrentLevelData.instance.map_Set.Award[0]);
        string normalGetAmount = MoneyTools.TwoMultiply(awardStr, "1");
        // This repeats the zero check on every enable, hiding the video button again.
        if (normalGetAmount.Equals("0"))
        {
            DoubleGetBtn.gameObject.SetActive(false);
        }
    }


    public override void CloseFun()
    {
        Destroy(gameObject);
    }

}
