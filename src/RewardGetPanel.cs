/*
 * A generic reward popup. InitData sets the item, amount, description and source. The close and
 * get buttons grant the amount once, and the double button grants three times the amount, but only
 * from the success callback of the AD3 video. GetReward runs the optional callbacks, adds the item
 * and broadcasts OnCheckHaveNewTip so menu dots refresh. The source selects which analytics event
 * fires and is also passed to Item.GetOrCostItem.
 */
using Assets.Scripts.EventCenterController;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 奖励获取面板（通用）
/// </summary>
public class RewardGetPanel : UIPanelBase
{
    public Button closeBtn;
    public Button getBtn;
    public Button doubleGetBtn;
    public Image icon;
    public Text amountTxt;

    public Text desTxt;

    private Item item;

    private string amount;
    /// <summary>
    /// 领取按钮绑定事件
    /// </summary>
    public System.Action onGetAction;

    /// <summary>
    /// 双倍领取按钮绑定事件
    /// </summary>
    public System.Action onDoubleGetAction;

    /// <summary>
    /// 金币结算的时候
    /// </summary>
    public System.Action onFinishAction;

    public Animator uiAnimator;

    private RewardGetPanelSourcesEnum rewardGetPanelSourcesEnum;
    void Awake()
    {
        OptionBtn();
    }

    public override void ShowFun()
    {
        FadeInOrOut(0.5f, true);
    }

    public override void CloseFun()
    {
        // No second reward while the exit animation plays.
        closeBtn.enabled = getBtn.enabled = doubleGetBtn.enabled = false;
        uiAnimator.SetTrigger("Exit");
        Destroy(gameObject,0.5f);
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    public void InitData(Item _item, string _amount,string des, RewardGetPanelSourcesEnum _rewardGetPanelSourcesEnum)
    {
        item = _item;
        icon.sprite = FileManager.GetIcon(item.Icon);
        icon.SetNativeSize();
        amount = _amount;
        amountTxt.text = MoneyTools.GetValue(_amount);

        desTxt.text = des;
        rewardGetPanelSourcesEnum = _rewardGetPanelSourcesEnum;
    }

    /// <summary>
    /// 按钮绑定事件
    /// </summary>
    private void OptionBtn()
    {
        closeBtn.onClick.AddListener(()=> 
        {
            AudioController.Instance.OnBtnClickSound();
            // Closing still grants the single reward, so close is not a way to decline.
            GetReward(1);
            //关闭埋点 转盘
            if (rewardGetPanelSourcesEnum == RewardGetPanelSourcesEnum.turnTable)
            {
                TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.btn_lottery_receive_close);
            }
            else if (rewardGetPanelSourcesEnum == RewardGetPanelSourcesEnum.offlineReward)
            {
                TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.btn_awaitAward_close);
            }
            CloseFun();
        });

        getBtn.onClick.AddListener(() => 
        {
            AudioController.Instance.OnBtnClickSound();
            GetReward(1);
            if (rewardGetPanelSourcesEnum == RewardGetPanelSourcesEnum.turnTable)
            {
                TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.btn_lottery_receive_normal);
            }
            else if (rewardGetPanelSourcesEnum == RewardGetPanelSourcesEnum.offlineReward)
            {
                TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.btn_awaitAward_receive);
            }
            CloseFun();
        });
        doubleGetBtn.onClick.AddListener(() =>
        {
            // Nothing is granted unless the video callback runs.
            AD_SDK.instance.ShowVideo(ADPointEnum.AD3, () =>
             {
                 AudioController.Instance.OnBtnClickSound();
                 // Any time other than 1 takes the double branch in GetReward.
                 GetReward(3);
                 //高倍 获取点击
                 CloseFun();
                 // Analytics still fire after CloseFun, because the object is only scheduled for
                 // destruction 0.5 s later.
                 if (rewardGetPanelSourcesEnum == RewardGetPanelSourcesEnum.turnTable)
                 {
                     TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.btn_lottery_receive_AD);
                 }
                 else if (rewardGetPanelSourcesEnum == RewardGetPanelSourcesEnum.offlineReward)
                 {
                     TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.btn_awaitAward_receive_AD);
                 }
             });
        });
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    /// <param name="_time"></param>
    private void GetReward(int _time)
    {
        // Exactly one of the two actions can run, chosen by _time.
        if (_time==1 && onGetAction != null)
        {
            onGetAction();
        }
        else if (_time != 1 && onDoubleGetAction != null)
        {
            onDoubleGetAction();
        }
        // For example, amount "200" with time 3 gives "600".
        string addAmount = MoneyTools.TwoMultiply(_time + "", amount);
        Item.GetOrCostItem(item.ID, addAmount, ItemExcuteType.add, icon.transform, rewardGetPanelSourcesEnum);
        if (onFinishAction != null)
        {
            onFinishAction();
        }

        MEventCenter.Broadcast(MEventType.OnCheckHaveNewTip);
    }

}
