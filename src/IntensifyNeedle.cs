/*
 * Drives the needle upgrade row. On each enable it shows the needle's progress within its group of
 * four levels, the current strength from the Grow table, and either the cost or a free ad option.
 * AddLevel upgrades through an AD10 video or by spending the cost item. After redrawing, it
 * selects the needle skin tied to the row that is loaded at that point. growth and isADAddLevel
 * from the last InitUI decide which path runs.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
/// <summary>
/// 强化针筒
/// </summary>
public class IntensifyNeedle : BaseGrowElement
{
    /// <summary>
    /// Shows the Value column of the current Grow row.
    /// </summary>
    public Text curAtcText;
    /// <summary>
    /// Markers for progress inside a group of four levels; at most three are shown.
    /// </summary>
    public List<GameObject> needleGrowShowObjs;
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
        // Levels map into 1–4 within their group: level 6 gives 2 and shows one marker, while
        // level 8 gives 0, which becomes 4 and shows three markers.
        int groupLevel = CurrentLevelData.instance.needleLevel % 4;
        groupLevel = groupLevel == 0 ? 4 : groupLevel;
        for (int i = 0; i < needleGrowShowObjs.Count; i++)
        {
            needleGrowShowObjs[i].SetActive(i < groupLevel - 1);
        }
        // A null row hides the button.
        growth = Grow.GetValueByTypeAndLevel(GrowthEnum.NeedleGrowth, CurrentLevelData.instance.needleLevel);
        if (growth != null)
        {
            //等级
            levelText.text = string.Format("等级: Lv.{0}", growth.Level);
            //当前强度  随操作变化
            curAtcText.text = string.Format("当前强度 : {0}", growth.Value);//直接获取Grow表数值

            //描述
            desText.text = growth.Des;
            // The cost string is "itemId,amount"; for example, "1,200" shows 200 of item 1.
            string[] expend = growth.LevelUpExpend.Split(',');
            Item costItem = Item.GetDataByID(int.Parse(expend[0]));
            string value = expend[1];

            bool IsMaxLevel = Grow.CheckIsMaxLevel(growth);
            if (!IsMaxLevel)
            {
                // The icon is sized even when the ad icon replaces it.
                isADAddLevel = Grow.CheckIsAdAddLevel(growth);
                coinIcon.gameObject.SetActive(!isADAddLevel);
                UIIconAutoSize(FileManager.GetIcon(costItem.Icon), coinIcon.GetComponent<Image>());
                adIcon.gameObject.SetActive(isADAddLevel);
                if (!isADAddLevel)
                {
                    priceText.text = MoneyTools.GetValue(value);
                }else
                {
                    priceText.text = "免费领取";
                   
                    // Logged only while the row is active in the hierarchy.
                    if (gameObject.activeInHierarchy) TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.state_gunlevel);//针筒等级免费机会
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
        if (isADAddLevel)
        {
            // The level rises only when the video callback fires.
            AD_SDK.instance.ShowVideo(ADPointEnum.AD10, () =>
            {
                Grow.AddLevel(GrowthEnum.NeedleGrowth);
                AudioController.Instance.SoundPlay(MusicNameEnum.compound_01.ToString());
                RefreshUI();
                // RefreshUI has just reloaded growth for the new level, so this selects that
                // level's needle skin.
                CurrentLevelData.instance.ChangeUseNeedleSkin(growth.NeedleID);
                TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.btn_gunlevel_AD);//针筒广告升级）
            }, null);
        }
        else
        {
            // The item is spent before the level rises.
            if (Grow.CheckIsEnoughCostItem(growth))
            {
                int type = int.Parse(expend[0]);
                string value = expend[1];

                Item.GetOrCostItem(type, value, ItemExcuteType.sub, null, RewardGetPanelSourcesEnum.intensifyNeedle);
                Grow.AddLevel(GrowthEnum.NeedleGrowth);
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
                string tips = string.Format("{0}不足", Item.GetDataByID(int.Parse(expend[0])).Name);
                Singleton<TipsPools>.Instance.InstantiateTips(tips);
            }
        }
        RefreshUI();
        // Runs on every path, including a shortage or an ad still pending, using whatever row
        // RefreshUI just loaded.
        CurrentLevelData.instance.ChangeUseNeedleSkin(growth.NeedleID);


    }
}
