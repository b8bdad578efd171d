/*
 * A dialog that spends a cost item to gain another item, with two cases keyed by getItem.ID: 1
 * gives coins from a level-based formula and 3 gives power. InitData must be called first, because
 * OptionUI and ExchangeFun read both items. Amounts are decimal strings handled through
 * MoneyTools. Sub and Add step the cost by one and recompute the gain. ExChangePower deducts the
 * cost, grants the gain and then resets to the default amount.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 体力兑换
/// </summary>
public class PowerPanel : UIPanelBase
{
    public Button CloseBtn;
    public Button Sub;
    public Text titleTxt;
    public Button Add;
    public Text costText;
    public Text getText;
    public Button ExChangeBtn;
    public Image costIcon;
    public Image getIcon;

    public Animator uiAnimator;
    /// <summary>
    /// 消耗数量
    /// </summary>
    private string costAmount;

    /// <summary>
    /// 获得数量
    /// </summary>
    private string getAmount;

    /// <summary>
    /// 消耗的物品
    /// </summary>
    private Item costItem;

    /// <summary>
    /// 获取的物品
    /// </summary>
    private Item getItem;

    void Awake()
    {
        CloseBtn.onClick.AddListener(delegate()
        {
            AudioController.Instance.OnBtnClickSound();
            CloseFun();
        });

        ExChangeBtn.onClick.AddListener(delegate()
        {
            AudioController.Instance.OnBtnClickSound();
            ExChangePower();
        });

        Sub.onClick.AddListener(delegate()
        {
            AudioController.Instance.OnBtnClickSound();
            SubJewel();
        });

        Add.onClick.AddListener(delegate()
        {
            AudioController.Instance.OnBtnClickSound();
            AddJewel();
        });
    }

    /// <summary>
    /// 初始化UI
    /// </summary>
    private void OptionUI()
    {
        // For coins, the default cost is the whole Jewel balance.
        if (getItem.ID == 1)
        {
            costAmount = DataMgr.GetInt(NormalKeysEnum.Jewel + "").ToString();
            getAmount = ExchangeFun(costAmount);
        }

        else if (getItem.ID == 3)
        {
            // The power shortfall is the GameSetting value with ID 10 minus current Power. For
            // example, with that value at 30 and Power at 12 the need is 18. A balance of 10
            // jewels then costs 10, and a balance of 50 costs 18.
            string needValue = (int.Parse(GameSetting.GetValueByID(10)) - DataMgr.GetInt(NormalKeysEnum.Power + "")).ToString();
            //如果需要购买的体力大于0，则补充为当前体力
            if (int.Parse(needValue) > 0)
            {
                if (DataMgr.GetInt(NormalKeysEnum.Jewel + "") - int.Parse(needValue) >= 0)
                {
                    costAmount = needValue;
                    getAmount = ExchangeFun(costAmount);
                }
                else
                {
                    costAmount = DataMgr.GetInt(NormalKeysEnum.Jewel + "").ToString();
                    getAmount = ExchangeFun(costAmount);
                }
            }
            else
            {
                // When nothing is short, the default cost falls back to one.
                costAmount = "1";
                getAmount = ExchangeFun(costAmount);
            }
        }

        costText.text = costAmount;
        // getAmount stays a raw string, and only the text is formatted for display.
        getText.text = MoneyTools.GetValue(getAmount);
        titleTxt.text = getItem.Name + "兑换";
        costIcon.sprite = FileManager.GetIcon(costItem.Icon);
        getIcon.sprite = FileManager.GetIcon(getItem.Icon);
        costIcon.SetNativeSize();
        getIcon.SetNativeSize();
    }

    /// <summary>
    /// 兑换数减
    /// </summary>
    private void SubJewel()
    {
        // The zero check looks at the amount before the decrement. So "1" still steps down to "0",
        // and only the next click disables Sub.
        bool isnotZero = IsSubCanClick();
        IsAddCanClick(costAmount);
        if (isnotZero)
        {
            // longsub subtracts on strings, so large balances do not pass through int.
            costAmount = MoneyTools.longsub(costAmount, "1");
            
            costText.text = costAmount + "";
            getAmount = ExchangeFun(costAmount);
            getText.text = MoneyTools.GetValue(getAmount);
        }
    }

    /// <summary>
    /// 兑换方法（先写死）
    /// </summary>
    /// <returns></returns>
    private string ExchangeFun(string costAmount)
    {
        string output = "0";

        if (getItem.ID == 1)
        {
            //钻石兑换金币(关数*基础值+常数)*数量
            output = MoneyTools.TwoMultiply(MoneyTools.longadd(MoneyTools.TwoMultiply(CurrentLevelData.instance.coinLevel + "", GameSetting.GetValueByID(21) + ""), GameSetting.GetValueByID(20)), costAmount);
        }

        else if (getItem.ID == 3)
        {
            //钻石兑换体力
            output = MoneyTools.TwoMultiply(costAmount, GameSetting.GetValueByID(13));
        }
        return output;
    }


    /// <summary>
    /// 检测兑换数减是否可以点击
    /// </summary>
    /// <returns></returns>
    private bool IsSubCanClick()
    {
        // This is an exact string comparison, so only the text "0" counts as zero.
        if (costAmount == "0")
        {
            Sub.enabled = false;
            return false;
        }
        Sub.enabled = true;
        return true;
    }

    /// <summary>
    /// 检测兑换数加是否可以点击
    /// </summary>
    /// <param name="amount"></param>
    private bool IsAddCanClick(string amount)
    {
        // Add stays enabled only while the balance covers the amount passed in.
        bool isCanClick = Item.CheckItemIsEnough(costItem.ID, amount);
        Add.enabled = isCanClick;
        return isCanClick;
    }

    /// <summary>
    /// 兑换数+
    /// </summary>
    private void AddJewel()
    {
        IsSubCanClick();
        // The check uses cost plus one before committing, so Add can never push the cost past the
        // balance.
        if (IsAddCanClick(MoneyTools.longadd(costAmount, "1")))
        {
            costAmount = MoneyTools.longadd(costAmount, "1");
            costText.text = costAmount + "";
            getAmount = ExchangeFun(costAmount);
            getText.text = MoneyTools.GetValue(getAmount);
        }
    }

    /// <summary>
    /// 兑换
    /// </summary>
    private void ExChangePower()
    {
        // A zero cost does nothing at all, including no refresh.
        if (costAmount != "0")
        {
            if (Item.CheckItemIsEnough(costItem.ID, costAmount))
            {
                // The value stays 0, the enum default, for IDs other than 1 and 3.
                RewardGetPanelSourcesEnum rewardGetPanelSourcesEnum = 0;
                if (getItem.ID == 1)
                {
                    rewardGetPanelSourcesEnum = RewardGetPanelSourcesEnum.coinExchange;
                    TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.state_DiaToGold_yes);
                }
                else if (getItem.ID == 3)
                {
                    rewardGetPanelSourcesEnum = RewardGetPanelSourcesEnum.physicalPowerExchange;
                    TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.state_DiaToPower_yes);
                }
                // The cost is deducted before the gain is added. Only the deduction carries the
                // source enum, and the gain animates from getIcon.
                Item.GetOrCostItem(costItem.ID, costAmount, ItemExcuteType.sub, null, rewardGetPanelSourcesEnum);
                Item.GetOrCostItem(getItem.ID, getAmount, ItemExcuteType.add, getIcon.transform);
            }
            else
            {
                string tip = costItem.Name + "不足";
                Singleton<TipsPools>.Instance.InstantiateTips(tip);
            }
            // This runs after both success and shortfall, resetting the amounts to the defaults
            // for the new balances.
            OptionUI();
        }
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="_costItem"></param>
    /// <param name="_getItem"></param>
    public void InitData(Item _costItem, Item _getItem)
    {
        costItem = _costItem;
        getItem = _getItem;
        // The UI is built here rather than in ShowFun, because it depends on the items.
        OptionUI();

    }

    public override void ShowFun()
    {
        FadeInOrOut(0.5f, true);
    }

    public override void CloseFun()
    {
        uiAnimator.SetTrigger("Exit");
        // The 0.5 s delay leaves time for the Exit animation before removal.
        Destroy(gameObject,0.5f);
    }
}
