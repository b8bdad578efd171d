/*
 * Shows one day of a seven-day sign-in reward and lets it be claimed. Init stores the day's data,
 * the shared sign state and the current time, then works out whether this day is claimable.
 * Claiming grants the scaled reward, advances the counters, stamps the time and saves the state as
 * JSON before broadcasting SignInfoChanged.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.EventCenterController;

public class SignCell : MonoBehaviour {
    public RewardGetStatusEnum rewardGetStatus;
    public Text dayTxt;
    public Text awardAmountTxt;
    public GameObject areadyGetObj;

    private Sign sign;
    private SignInfo signInfo;
    private string DayStr = "第{0}天";
    private string DiaAmountStr = "x{0}";
    /// <summary>
    /// The current time is compared with the stored timeSpan to tell whether the last sign-in was
    /// today.
    /// </summary>
    private double curTime;

    //领取
    public void GetFun(int _time) {
        // _time scales the reward: a day paying 20 with _time 2 grants 40.
        string amount = MoneyTools.TwoMultiply(_time.ToString(), sign.Amount.ToString());

        //添加物品
        if (Item.GetOrCostItem(sign.ItemId, amount,ItemExcuteType.add,transform, RewardGetPanelSourcesEnum.sign)) {
            // Counters advance only when the item was granted; a failed grant changes nothing.
            signInfo.signCount++;
            signInfo.signTotalCount++;
            signInfo.timeSpan = curTime.ToString();
            // Saved so the next session can find the last sign-in time.
            DataMgr.SaveString(NormalKeysEnum.SignDay.ToString(), JsonUtility.ToJson(signInfo));
            GetRewardGetStatus();
            OptionUI();
            MEventCenter.Broadcast(MEventType.SignInfoChanged);
        } else {
            Debug.Log("获取失败");
        }
    }

    public void Init(Sign _sign, SignInfo _signInfo, double _curTime) {
        sign = _sign;
        signInfo = _signInfo;
        curTime = _curTime;

        GetRewardGetStatus();
        OptionUI();
    }

    void GetRewardGetStatus() {
        // Without server time nothing can be claimed.
        if (ServerTime.instance.getTimeIsSucc) {
            //断签
            if (signInfo.signCount == 7 && !ServerTime.instance.CheckIsSameDay(System.Convert.ToInt64(signInfo.timeSpan), curTime)) {
                // A finished week restarts from 0 once a new day begins. This changes the SignInfo
                // object passed to Init.
                signInfo.signCount = 0;
            }
            //未领取
            if (signInfo.signCount < sign.Days) {
                // Day N is claimable only after N-1 sign-ins and not twice in one day. For day 3
                // with a count of 2, a last sign-in yesterday gives CanGet and one today gives
                // CantGet.
                if (signInfo.signCount == sign.Days - 1) {
                    if (ServerTime.instance.CheckIsSameDay(System.Convert.ToInt64(signInfo.timeSpan), curTime)) {
                        rewardGetStatus = RewardGetStatusEnum.CantGet;
                    } else {
                        rewardGetStatus = RewardGetStatusEnum.CanGet;
                    }
                } else {
                    rewardGetStatus = RewardGetStatusEnum.CantGet;
                }
            }  //已领取
            else {
                rewardGetStatus = RewardGetStatusEnum.AreadyGet;
            }
        } else {
            rewardGetStatus = RewardGetStatusEnum.CantGet;
        }
    }

    void OptionUI() {
        dayTxt.text = string.Format(DayStr, sign.Days);
        awardAmountTxt.text = string.Format(DiaAmountStr, sign.Amount);
        areadyGetObj.SetActive(rewardGetStatus == RewardGetStatusEnum.AreadyGet);
    }
}
