/*
 * Drives the coin-growth upgrade row. Each time the row is enabled, it reloads the Grow row for
 * the player's coin level and shows the level, the description and either the item cost or a free
 * ad option. The button is bound once in Awake and calls AddLevel, which relies on growth and
 * isADAddLevel from the last InitUI. The ad path levels up inside the video callback, and the paid
 * path spends the cost item first. Both paths broadcast OnCointGrowthLevelUp.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.EventCenterController;
/// <summary>
/// 强化奖杯获取
/// </summary>
public class IntensifyCoinEarnings : BaseGrowElement
{
    private void Awake()
    {
        OptionBtn();
    }
    private void OnEnable()
    {
        RefreshUI();
    }
    void RefreshUI()
    {
        InitUI();
    }
    //按钮事件绑定
    void OptionBtn()
    {
        buyBtn.onClick.AddListener(() =>
        {
            AudioController.Instance.OnBtnClickSound();
            AddLevel();
        });
    }

    // UI初始化
    void InitUI()
    {
         // A null row means there is no data for this level, and the button is hidden.
         growth = Grow.GetValueByTypeAndLevel(GrowthEnum.CoinGrowth, CurrentLevelData.instance.coinLevel);
        if (growth != null)
        {
            //等级
            levelText.text = string.Format("等级: Lv.{0}", growth.Level);
            //描述
            desText.text = growth.Des;

            // LevelUpExpend has the form "itemId,amount": "1,500" costs 500 of item 1.
            string[] expend = growth.LevelUpExpend.Split(',');

            Item costItem = Item.GetDataByID(int.Parse(expend[0]));
            string value = expend[1];
            //显示“消耗”数量
            bool IsMaxLevel = Grow.CheckIsMaxLevel(growth);
            // At max level neither cost nor ad is set up, and the button is hidden below.
            if (!IsMaxLevel)
            {
                isADAddLevel = Grow.CheckIsAdAddLevel(growth);
                coinIcon.gameObject.SetActive(!isADAddLevel);
                // The cost icon is sized even in the ad case, where it stays hidden.
                UIIconAutoSize(FileManager.GetIcon(costItem.Icon), coinIcon.GetComponent<Image>());
                adIcon.gameObject.SetActive(isADAddLevel);
                if (!isADAddLevel)
                {
                    priceText.text = MoneyTools.GetValue(value);
                } else
                {
                    priceText.text = "免费领取";
                   
                    // Logged only while the row is visible in the hierarchy.
                    if(gameObject.activeInHierarchy) TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.state_awaitlevel);//挂机免费机会
                }
            }

            buyBtn.gameObject.SetActive(!IsMaxLevel);
        }
        else
        {
            buyBtn.gameObject.SetActive(false);
        }
    }

    //等级提升
    void AddLevel()
    {
        string[] expend = growth.LevelUpExpend.Split(',');
        // The level rises only when the video callback fires. That callback also redraws the row
        // and logs the ad upgrade.
        if (isADAddLevel)
        {
            AD_SDK.instance.ShowVideo(ADPointEnum.AD12, () =>
            {
                Grow.AddLevel(GrowthEnum.CoinGrowth);
                MEventCenter.Broadcast(MEventType.OnCointGrowthLevelUp);
                AudioController.Instance.SoundPlay(MusicNameEnum.compound_01.ToString());
                RefreshUI();
                TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.btn_awaitlevel_AD);
            }, null);
        }
        else
        {
            // The cost is taken before the level rises.
            if (Grow.CheckIsEnoughCostItem(growth))
            {
                int type = int.Parse(expend[0]);
                string value = expend[1];

                Item.GetOrCostItem(type, value, ItemExcuteType.sub,null, RewardGetPanelSourcesEnum.intensifyCoinEarnings);
                Grow.AddLevel(GrowthEnum.CoinGrowth);
                MEventCenter.Broadcast(MEventType.OnCointGrowthLevelUp);
                AudioController.Instance.SoundPlay(MusicNameEnum.compound_01.ToString());
            }
            else
            {
                //道具不足
                if (expend[0] == "1") {
                    // Reached only when the missing item is item 1. The exchange panel opens,
                    // initialised with items 2 and 1.
                    var powerPanel = UIManager.instance.ShowUIPanel(UIPanelEnum.PowerPanel.ToString());//显示付费界面
                    TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.state_DiaToGold_enter);//兑换购买金币界面
                    powerPanel.GetComponent<PowerPanel>().InitData(Item.GetDataByID(2), Item.GetDataByID(1));
                }
                // Every shortage, including item 1, also shows a tip with the item's name.
                string tips = string.Format("{0}不足", Item.GetDataByID(int.Parse(expend[0])).Name);
                Singleton<TipsPools>.Instance.InstantiateTips(tips);
            }
        }
        // Runs as soon as ShowVideo returns, before any ad reward. The ad callback redraws again
        // once the level has changed.
        RefreshUI();
    }
}
