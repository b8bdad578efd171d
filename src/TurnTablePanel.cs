/*
 * Runs the prize wheel: each day a limited number of spins are free, after which a spin needs a
 * completed ad video. A spin picks a weighted random reward, fires the animator trigger for its
 * angle and waits for EndMove, relayed by TurnTableBg, to show the reward panel. That panel's
 * onGetAction then records the spin in the FreeTurnTable save record together with the server
 * time. The isMoving flag blocks a second spin and closing the panel while the wheel turns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 转盘界面
/// </summary>
public class TurnTablePanel : UIPanelBase
{
    /// <summary>
    /// The reward chosen by StartMove, read again by GetReward once the wheel stops.
    /// </summary>
    TurnTableReward turnTableReward;
    private ADTurnTableInfo adTurnTableInfo;
    public Button freeStartBtn;
    public Button closeBtn;
    public Animator rotateTurnTableAnima;

    public List<Text> desTxts; //文本
    public List<Image> icons; //图标

    public Animator uiAnimator;

    bool isMoving = false;

    /// <summary>
    /// Angle of the chosen reward, also used to build the animator trigger name.
    /// </summary>
    public float endAngle;


    void Awake()
    {
        Init();
    }

    /// <summary>
    /// 判断是否还有免费可用
    /// </summary>
    /// <returns></returns>
    public static bool CheckHaveFreeTurnChance()
    {
        // Until server time is available, no free spin is offered.
        if (ServerTime.instance.getTimeIsSucc == true)
        {
            string adTurnTableInfoStr = DataMgr.GetString(NormalKeysEnum.FreeTurnTable.ToString(), "");
            ADTurnTableInfo adTurnTableInfo;
            if (adTurnTableInfoStr == "")
            {
                adTurnTableInfo = new ADTurnTableInfo();
                adTurnTableInfo.count = 0;
                // A missing record acts as count 0 with date "0".
                adTurnTableInfo.dateTime = 0.ToString();
            }
            else
            {
                adTurnTableInfo = JsonUtility.FromJson<ADTurnTableInfo>(adTurnTableInfoStr);
            }

            // On a new day only the count is reset; the stored date stays until the next spin
            // updates it.
            if (ServerTime.instance.CheckIsSameDay(Convert.ToInt64(adTurnTableInfo.dateTime)) == false)
            {
                adTurnTableInfo.count = 0;
                string adTurnTableInfoStrNew = JsonUtility.ToJson(adTurnTableInfo);
                DataMgr.SaveString(NormalKeysEnum.FreeTurnTable.ToString(), adTurnTableInfoStrNew);
            }

            // The limit is the integer GameSetting returns for ID 1000; e.g. with a limit of 3 and
            // a count of 3 today, the result is false and the spin goes through an ad.
            if (adTurnTableInfo.count >= int.Parse(GameSetting.GetValueByID(1000)))
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        else
        {
            return false;
        }
    }

    public static bool CheckHaveNewTip()
    {
        return CheckHaveFreeTurnChance();
    }


    private void Init()
    {
        freeStartBtn.onClick.AddListener(() =>
        {
            AudioController.Instance.OnBtnClickSound();
            FreeStartFun();
        });
        closeBtn.onClick.AddListener(() =>
        {
            AudioController.Instance.OnBtnClickSound();
            TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.btn_lottery_close);
            CloseFun();
        });
    }

    /// <summary>
    /// base.ShowFun is not called, so the tall-screen offsetYTran shift isn't applied to this
    /// panel.
    /// </summary>
    public override void ShowFun()
    {
        FadeInOrOut(0.5f);
        OptionUI();
        TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.state_lottery_enter);
    }

    /// <summary>
    /// 初始化界面
    /// </summary>
    private void OptionUI()
    {
        List<TurnTableReward> list = TurnTableReward.GetTurnTableRewardsList();
        float angle = 0;
        for (int i = 0; i < desTxts.Count; i++)
        {
            // Slot i shows the reward whose TargetAngle is i * 60, e.g. slot 2 shows angle 120;
            // SingleOrDefault throws if two rewards share an angle and gives null if none has it.
            var turnTable = list.SingleOrDefault(a => a.TargetAngle == angle);

            var icon = FileManager.GetIcon(Item.GetDataByID(turnTable.ItemId).Icon);
            desTxts[i].text = turnTable.Des;
            icons[i].sprite = icon;
            var rect = icon.rect;
            // Keeps the sprite's aspect ratio at the slot's width, e.g. a 100 by 200 sprite in an
            // 80-wide slot gets height 160.
            var ratio = rect.height / rect.width;
            rect = icons[i].rectTransform.rect;
            rect.height = rect.width * ratio;
            icons[i].rectTransform.sizeDelta = new Vector2(rect.width, rect.height);
            angle += 60;
        }
    }

    public void EndMove()
    {
        // Cleared before paying out, so the panel can be closed once the reward panel is up.
        isMoving = false;
        //执行奖励发放
        GetReward();
    }

    public void StartMove()
    {
        if (isMoving == false)
        {
            isMoving = true;
            // The result is fixed before the animation starts; the animation only shows it.
            turnTableReward = TurnTableReward.WeightRandomGetData();
            UnityEngine.Random.InitState((int)Time.time);
            endAngle = turnTableReward.TargetAngle;
            // E.g. an endAngle of 120 fires "turnAngle120", so the animator needs one trigger per
            // reward angle.
            rotateTurnTableAnima.SetTrigger("turnAngle" + endAngle);

        }
    }

    /// <summary>
    /// 发放奖励
    /// </summary>
    private void GetReward()
    {
        var rewardPanel = UIManager.instance.ShowUIPanel(UIPanelEnum.RewardGetPanel.ToString());
        Item item = Item.GetDataByID(turnTableReward.ItemId);
        var rewardPanelUI = rewardPanel.GetComponent<RewardGetPanel>();
        rewardPanelUI.InitData(item, turnTableReward.Amount, turnTableReward.RewardDes,
            RewardGetPanelSourcesEnum.turnTable);
        // The spin is counted only when the reward is collected, and ad spins are counted as well.
        rewardPanelUI.onGetAction = () =>
        {
            UseFreeGetTime();
        };
    }

    /// <summary>
    /// 使用第三方服务器的时间来登记免费转动次数
    /// </summary>
    private void UseFreeGetTime()
    {
        string adTurnTableInfoStr = DataMgr.GetString(NormalKeysEnum.FreeTurnTable.ToString(), "");
        // With no record yet (CheckHaveFreeTurnChance saves one only once server time has
        // arrived), the count starts at 0.
        ADTurnTableInfo adTurnTableInfo = JsonUtility.FromJson<ADTurnTableInfo>(adTurnTableInfoStr) ?? new ADTurnTableInfo();

        adTurnTableInfo.count = adTurnTableInfo.count + 1;
        // dateTime holds the server time as text; CheckHaveFreeTurnChance parses it back with
        // Convert.ToInt64.
        adTurnTableInfo.dateTime = ServerTime.instance.GetDateTime().ToString();
        string adTurnTableInfoStrNew = JsonUtility.ToJson(adTurnTableInfo);
        DataMgr.SaveString(NormalKeysEnum.FreeTurnTable.ToString(), adTurnTableInfoStrNew);
    }

    void FreeStartFun()
    {
        if (isMoving == false)
        {
            // Free spins are checked first; only when none remain does the ad path start the spin
            // from its completion callback.
            if (CheckHaveFreeTurnChance())
            {
                StartMove();
                TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.btn_lottery_yes);
            }
            else
            {
                AD_SDK.instance.ShowVideo(ADPointEnum.AD2, () =>
                {
                    Debug.Log("开始广告");
                    StartMove();
                    TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.btn_lottery_AD);
                });
            }
        }
        else
        {
            TipsPools.Instance.InstantiateTips("正在抽奖中,请勿离开");
        }
    }



    public override void CloseFun()
    {
        // Closing is refused while the wheel turns, so EndMove and GetReward still have a panel to
        // run on.
        if (isMoving == false)
        {
            uiAnimator.SetTrigger("Exit");
            Destroy(gameObject, 0.5f);
        }
        else
        {
            TipsPools.Instance.InstantiateTips("正在抽奖中,请勿离开");
        }

    }



}

/// <summary>
/// 免费获取转盘计数
/// </summary>
public class ADTurnTableInfo
{
    /// <summary>
    /// Spins counted for the day held in dateTime.
    /// </summary>
    public int count;
    public string dateTime;
}
