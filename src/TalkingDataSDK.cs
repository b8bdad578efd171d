/*
 * Routes analytics calls to the TalkingData SDK through a lazily created singleton.
 * ExcuteTalkingDataFun picks a handler by ExcuteTypeEnum and casts the model to that handler's
 * type. Each handler forwards model fields to the matching TDGA call. SetAccount keeps the account
 * object in a field so that later calls can update it.
 */
using System.Collections.Generic;

public class TalkingDataSDK
{
    private static TalkingDataSDK talkingDataSDK;
    private const string appId = "YOUR_TALKINGDATA_APP_ID";
    public static TalkingDataSDK instance
    {
        get
        {
            // Created on first access and reused afterwards.
            if (talkingDataSDK == null)
            {
                talkingDataSDK = new TalkingDataSDK();
            }
            return talkingDataSDK;
        }
        private set
        {
            talkingDataSDK = value;
        }
    }
    /// <summary>
    /// 进行talkingData各种打点
    /// </summary>
    /// <param name="excuteTypeEnum">运行类型</param>
    /// <param name="baseTalkingDataModel">数据模型</param>
    public void ExcuteTalkingDataFun(ExcuteTypeEnum excuteTypeEnum, BaseTalkingDataModel baseTalkingDataModel = null)
    {
        // Each case casts with as, so a model of the wrong type reaches the handler as null; None
        // and any unlisted value do nothing.
        switch (excuteTypeEnum)
        {
            case ExcuteTypeEnum.Init://初始化
                Init();
                break;
            case ExcuteTypeEnum.SetAccount://参数设置
                SetAccount(baseTalkingDataModel as AccountModel);
                break;
            case ExcuteTypeEnum.OnRewrad://游戏币奖励值
                OnReward(baseTalkingDataModel as RewardVirtualCurrencyModel);
                break;
            case ExcuteTypeEnum.OnPurchase://购买游戏币
                OnPurchase(baseTalkingDataModel as PurchaseVirtualCurrencyModel);
                break;
            case ExcuteTypeEnum.OnMission://关卡管理
                OnMission(baseTalkingDataModel as MissionModel);
                break;
            case ExcuteTypeEnum.OnCustomEvent://自定义事件
                OnCustomEvent(baseTalkingDataModel as CustomEventModel);
                break;
        }
    }

    public void ExcuteNoParCustomEvent(string eventId)
    {
        // Sends a custom event with an empty parameter dictionary, never null.
        ExcuteTalkingDataFun(ExcuteTypeEnum.OnCustomEvent, new CustomEventModel { eventId = eventId, parameters = new Dictionary<string, object> { } });
    }

    void Init()
    {
        TalkingDataGA.OnStart(appId, "TalkingData");
    }
    /// <summary>
    /// Holds the account from the last SetAccount call with a non-empty accountId; the setters
    /// below act on it.
    /// </summary>
    TDGAAccount tdGAAccount;
    /// <summary>
    /// 设置账号信息类型
    /// </summary>
    /// <param name="accountModel"></param>
    void SetAccount(AccountModel accountModel)
    {
        // Each field is sent only when it differs from its unset value: empty string, ANONYMOUS,
        // UNKNOW or zero. For example, Level 0 and age 0 are both skipped, so a real zero is never
        // reported.
        if (!string.IsNullOrEmpty(accountModel.accountId))
        {
            // Without an ID, the setters below reuse the account from an earlier call.
            tdGAAccount = TDGAAccount.SetAccount(accountModel.accountId);
        }
        if (accountModel.accountType != AccountType.ANONYMOUS)
        {
            tdGAAccount.SetAccountType(accountModel.accountType);
        }
        if (!string.IsNullOrEmpty(accountModel.accountName))
        {
            tdGAAccount.SetAccountName(accountModel.accountName);
        }
        if (accountModel.Level != 0)
        {
            tdGAAccount.SetLevel(accountModel.Level);
        }
        if (accountModel.gender != Gender.UNKNOW)
        {
            tdGAAccount.SetGender(accountModel.gender);
        }
        if (accountModel.age != 0)
        {
            tdGAAccount.SetAge(accountModel.age);
        }
        if (!string.IsNullOrEmpty(accountModel.gameServer))
        {
            tdGAAccount.SetGameServer(accountModel.gameServer);
        }
    }
    /// <summary>
    /// 玩家每获得的虚拟币数量和类型（可能是玩家充值获得，虚拟货币奖励，登陆，观看视屏等各种方式）
    /// </summary>
    /// <param name="rewardVirtualCurrencyModel"></param>
    void OnReward(RewardVirtualCurrencyModel rewardVirtualCurrencyModel)
    {
        TDGAVirtualCurrency.OnReward(rewardVirtualCurrencyModel.amount, rewardVirtualCurrencyModel.reason);
    }
    /// <summary>
    /// 玩家每一次消费游戏币购买的购买点
    /// </summary>
    /// <param name="purchaseVirtualCurrencyModel">购买类型</param>
    void OnPurchase(PurchaseVirtualCurrencyModel purchaseVirtualCurrencyModel)
    {
        // The reason string is sent as the item name, with amount as the count and amountPrice as
        // the price.
        TDGAItem.OnPurchase(purchaseVirtualCurrencyModel.reason, purchaseVirtualCurrencyModel.amount, purchaseVirtualCurrencyModel.amountPrice);
    }
    /// <summary>
    /// 关卡管理
    /// </summary>
    void OnMission(MissionModel missionModel)
    {
        // begin and completed send only the ID, while faild also sends cause; any other status
        // sends nothing.
        switch (missionModel.missionEnum)
        {
            case MissionStatusEnum.begin:
                TDGAMission.OnBegin(missionModel.missionId);
                break;
            case MissionStatusEnum.completed:
                TDGAMission.OnCompleted(missionModel.missionId);
                break;
            case MissionStatusEnum.faild:
                TDGAMission.OnFailed(missionModel.missionId, missionModel.cause);
                break;
        }
    }
    /// <summary>
    /// 自定义事件（自定义打点）
    /// </summary>
    void OnCustomEvent(CustomEventModel customEventModel)
    {
        // The parameter dictionary is passed as is; ExcuteNoParCustomEvent supplies an empty one.
        TalkingDataGA.OnEvent(customEventModel.eventId, customEventModel.parameters);
    }
}
