/*
 * Drives the special-skill upgrade row. Each time the row is enabled, it reloads the Grow row for
 * the player's energy level and shows the level, the description and either the cost or a free ad
 * option. The button, bound in Awake, calls AddLevel, which uses growth and isADAddLevel from the
 * last InitUI. The ad path upgrades inside the AD11 video callback, and the paid path spends the
 * cost item first; neither path broadcasts an event.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 强化大招
/// </summary>
public class IntensifyEnergir : BaseGrowElement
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
        // A null row hides the button.
        growth = Grow.GetValueByTypeAndLevel(GrowthEnum.EnergirGrowth,CurrentLevelData.instance.energirLevel);
        if (growth != null)
        {
            //等级
            levelText.text = string.Format("等级: Lv.{0}", growth.Level);

            //描述
            desText.text = growth.Des;

            // The cost string is "itemId,amount"; for example, "1,300" shows 300 of item 1.
            string[] expend = growth.LevelUpExpend.Split(',');
            Item costItem = Item.GetDataByID(int.Parse(expend[0]));
            // At max level the cost and ad setup are skipped, and the button is hidden below.
            bool IsMaxLevel = Grow.CheckIsMaxLevel(growth);
            if (!IsMaxLevel)
            {
                isADAddLevel = Grow.CheckIsAdAddLevel(growth);
                coinIcon.gameObject.SetActive(!isADAddLevel);
                // Sized even when the cost icon is hidden in favour of the ad icon.
                UIIconAutoSize(FileManager.GetIcon(costItem.Icon), coinIcon.GetComponent<Image>());
                adIcon.gameObject.SetActive(isADAddLevel);
                if (!isADAddLevel)
                {
                    priceText.text = MoneyTools.GetValue(expend[1]);
                }else
                {
                    priceText.text = "免费领取";
                    // Analytics are logged only while the row is active in the hierarchy.
                    if(gameObject.activeInHierarchy) TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.state_ultlevel);//大招免费机会
                } }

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
        // The level rises only inside the video callback, which also redraws the row.
        if (isADAddLevel)
        {
            AD_SDK.instance.ShowVideo(ADPointEnum.AD11, () =>
            {
                Grow.AddLevel(GrowthEnum.EnergirGrowth);
                AudioController.Instance.SoundPlay(MusicNameEnum.compound_01.ToString());
                RefreshUI();
                TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.btn_ultlevel_AD);//大招广告升级
            }, null);
        }
        else
        {
            if (Grow.CheckIsEnoughCostItem(growth))
            {
                int type = int.Parse(expend[0]);
                string value = expend[1];

                // The item is spent before the level is raised.
                Item.GetOrCostItem(type, value, ItemExcuteType.sub,null, RewardGetPanelSourcesEnum.intensifyEnergir);
                Grow.AddLevel(GrowthEnum.EnergirGrowth);
                AudioController.Instance.SoundPlay(MusicNameEnum.compound_01.ToString());
            }
            else
            {
                //道具不足
                if (expend[0] == "1")
                {
                    // Only a shortage of item 1 opens the exchange panel, initialised with items 2
                    // and 1.
                    var powerPanel = UIManager.instance.ShowUIPanel(UIPanelEnum.PowerPanel.ToString());//显示付费界面
                    TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.state_DiaToGold_enter);//兑换购买金币界面
                    powerPanel.GetComponent<PowerPanel>().InitData(Item.GetDataByID(2), Item.GetDataByID(1));
                }
                // Every shortage shows a tip naming the missing item.
                string tips = string.Format("{0}不足", Item.GetDataByID(int.Parse(expend[0])).Name);
                Singleton<TipsPools>.Instance.InstantiateTips(tips);
            }
        }
        // Runs immediately, even while an ad is still pending.
        RefreshUI();
    }
}
