/*
 * Shows the gold, jewel and stamina counters and runs stamina regeneration. Stamina values are
 * read from DataMgr; the maximum comes from setting 10, and one point regenerates every setting-12
 * seconds. On enable, FreshPowerTime credits the points earned since the saved PowerTime, sets the
 * remaining countdown and then reschedules itself each period. Update counts RecoverTime down and
 * calls RecoverPower(1) when it reaches zero. Counter events either fly an effect from the sender
 * to the icon and update on arrival, or update at once when the sender is null.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CurrencyPanel : UIPanelBase
{
    public Transform coinPanelTrans;
    public Transform diamondPanelTrans;
    public Transform PowerTrans;

    public Text jewelTxt;
    public Text goldTxt;

    public Image goldIcon;
    public Image jewelIcon;
    public Image powerIcon;

    public int Power;//现在拥有的体力值
    public Text PowerText;//显示框
    public int MaxPower;//最大体力
    public Image PowerSlider;//体力的进度条
    public Button PowerPanelBtn;//购买体力按钮
    public Text Recover;//体力恢复倒计时
    /// <summary>
    /// Seconds left until the next point. Update lowers it every frame, and FreshPowerTime resets
    /// it from the saved time.
    /// </summary>
    public float RecoverTime;//体力的倒计时时间

    public Button coinPanelBtn;

    private void Awake()
    {
        Assets.Scripts.EventCenterController.MEventCenter.AddListener<GameStatus>(Assets.Scripts.EventCenterController.MEventType.OnChangeGameStatus, OnChangeGameStatus);
        Assets.Scripts.EventCenterController.MEventCenter.AddListener<int, Transform>(Assets.Scripts.EventCenterController.MEventType.OnJewelChanged, OnJewelChanged);
        Assets.Scripts.EventCenterController.MEventCenter.AddListener<string, Transform>(Assets.Scripts.EventCenterController.MEventType.OnGoldChanged, OnGoldChanged);
        Assets.Scripts.EventCenterController.MEventCenter.AddListener<int, Transform>(Assets.Scripts.EventCenterController.MEventType.OnChangePower, OnPowerChanged);
    }

    private void OnEnable() {
        // MaxPower must be set before FreshPowerTime and IsShowTimeDown run, because both compare
        // the stored stamina against it.
        MaxPower = int.Parse(GameSetting.GetValueByID(10));
        FreshPowerTime();
        IsShowTimeDown();
    }

    void Start()
    {
        // A null sender makes OnPowerChanged update the label and bar immediately, without the fly
        // effect.
        OnPowerChanged(DataMgr.GetInt(NormalKeysEnum.Power.ToString(), 0), null);
        PowerPanelBtn.onClick.AddListener(() => {
            AudioController.Instance.OnBtnClickSound();
            GameObject go = UIManager.instance.ShowUIPanel(UIPanelEnum.PowerPanel.ToString());
            PowerPanel powerPanel = go.GetComponent<PowerPanel>();
            // Item 3 is the item RecoverPower adds as stamina. The gold button below opens the
            // same panel with item 1 instead.
            powerPanel.InitData(Item.GetDataByID(2), Item.GetDataByID(3));
            TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.state_DiaToPower_enter);
        });
        coinPanelBtn.onClick.AddListener(() => {
            AudioController.Instance.OnBtnClickSound();
            GameObject go = UIManager.instance.ShowUIPanel(UIPanelEnum.PowerPanel.ToString());
            PowerPanel powerPanel = go.GetComponent<PowerPanel>();
            powerPanel.InitData(Item.GetDataByID(2), Item.GetDataByID(1));
            TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.state_DiaToGold_enter);
        });

    }

    private void Update()
    {
        // This countdown runs every frame regardless of whether the panel is full. Whether points
        // are actually added is decided in RecoverPower.
        RecoverTime -= Time.deltaTime;
        Recover.text = CommonTools.timeformat((int)RecoverTime);
        if (RecoverTime <= 0)
        {
            // The countdown restarts at a full period in the same frame that the point is granted.
            RecoverTime = float.Parse(GameSetting.GetValueByID(12));
            RecoverPower(1);
        }
    }

    /// <summary>
    /// 玩家持有体力改变的事件
    /// </summary>
    /// <param name="amount"></param>
    private void OnPowerChanged(int amount, Transform sender)
    {
        if (sender != null)
        {
            ObjFlyToTarget.instance.SpawnEff("PowerEff", sender, powerIcon.transform, () => {
                PowerText.text = DataMgr.GetInt(NormalKeysEnum.Power.ToString(), 0) + "/" + MaxPower;
                // The bar uses the amount passed in, while the label re-reads the stored value.
                // The countdown text is reset to a full period, and Update overwrites it on the
                // next frame.
                PowerSlider.fillAmount = amount * 1.0f / MaxPower;
                Recover.text = CommonTools.timeformat(int.Parse(GameSetting.GetValueByID(12)));
                PowerText.transform.DOScale(new Vector3(1.2f, 1.2f, 1), 0.1f).SetLoops(2, LoopType.Yoyo);
                AudioController.Instance.SoundPlay(MusicNameEnum.vf_diamonds.ToString(), 1);
            });
            return;
        }
        PowerText.text = DataMgr.GetInt(NormalKeysEnum.Power.ToString(), 0) + "/" + MaxPower;
        PowerSlider.fillAmount = amount * 1.0f / MaxPower;
        Recover.text = CommonTools.timeformat(int.Parse(GameSetting.GetValueByID(12)));
    }


    private void OnChangeGameStatus(GameStatus _gameStatus)
    {
        switch (_gameStatus)
        {
            // Shows again the diamond counter that ShowFun hides during settlement, once the
            // status returns to None.
            case GameStatus.None:
                diamondPanelTrans.gameObject.SetActive(true);
                break;
            case GameStatus.Fightting:
                CloseFun();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 当钻石改变时
    /// </summary>
    /// <param name="amount"></param>
    private void OnJewelChanged(int currAmount, Transform sender)
    {
        // currAmount is not used; the displayed value always comes from the stored jewel count.
        if (sender != null)
        {
            ObjFlyToTarget.instance.SpawnEff("DiamoundEff", sender, jewelIcon.transform, () => {
                jewelTxt.text = MoneyTools.GetValue(DataMgr.GetInt(NormalKeysEnum.Jewel.ToString(), 0).ToString());
                AudioController.Instance.SoundPlay(MusicNameEnum.vf_diamonds.ToString(), 1);
                jewelTxt.transform.DOScale(new Vector3(1.2f, 1.2f, 1), 0.1f).SetLoops(2, LoopType.Yoyo);
                
            });
            return;
        }
        jewelTxt.text = MoneyTools.GetValue(DataMgr.GetInt(NormalKeysEnum.Jewel.ToString(), 0).ToString());
    }


    /// <summary>
    /// 当金币改变时
    /// </summary>
    /// <param name="amount"></param>
    private void OnGoldChanged(string currAmount, Transform sender)
    {
        // As with jewels, currAmount is not used; gold is read as a string from DataMgr and shown
        // through MoneyTools.GetValue.
        if (sender != null)
        {
            ObjFlyToTarget.instance.SpawnEff("GoldEff", sender, goldIcon.transform, () => {
                goldTxt.text = MoneyTools.GetValue(DataMgr.GetString(NormalKeysEnum.Gold.ToString(), ""));
                AudioController.Instance.SoundPlay(MusicNameEnum.gold_03.ToString(), 1);
                goldTxt.transform.DOScale(new Vector3(1.2f, 1.2f, 1), 0.1f).SetLoops(2, LoopType.Yoyo);
            });
            return;
        }
        goldTxt.text = MoneyTools.GetValue(DataMgr.GetString(NormalKeysEnum.Gold.ToString(), ""));
    }

    /// <summary>
    /// 体力改变时
    /// </summary>
    private void RecoverPower(int amount)
    {
        // Power is capped only in the field. When below the maximum, at most MaxPower minus Power
        // points are added: with Power 8, max 10 and amount 5, 2 points are added.
        Power = DataMgr.GetInt(NormalKeysEnum.Power.ToString(), 0);
        if (Power >= MaxPower)
        {
            Power = MaxPower;
        }
        else
        {
            Item.GetOrCostItem(3, Mathf.Min(amount, MaxPower - Power).ToString(), ItemExcuteType.add);
        }

        // Saving now as PowerTime rebases the offline clock, so the next FreshPowerTime measures
        // elapsed time from this grant.
        string power_time = ServerTime.instance.ConvertToDouble(default(System.DateTime)).ToString();
        DataMgr.SaveString(NormalKeysEnum.PowerTime.ToString(), power_time);
        IsShowTimeDown();
    }

    /// <summary>
    /// 检查是否现实倒计时
    /// </summary>
    private void IsShowTimeDown()
    {
        // The countdown label is hidden only while stamina is at or above the maximum.
        Power = DataMgr.GetInt(NormalKeysEnum.Power.ToString(), 0);
        if (Power >= MaxPower)
        {
            Debug.Log("体力值已满,无法增加");
            Recover.gameObject.SetActive(false);
        }
        else
        {
            Recover.gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// 刷新体力时间
    /// </summary>
    public void FreshPowerTime()
    {
        var now_time = ServerTime.instance.ConvertToDouble(default(System.DateTime));//现在时间
        double power_time;

        string lastGetTime = DataMgr.GetString(NormalKeysEnum.PowerTime.ToString(), "");//上次流逝的时间
        // When no time is saved, now is stored as the baseline and the elapsed time is 0.
        if (lastGetTime.Equals(""))
        {
            power_time = now_time;
            lastGetTime = power_time.ToString();
            DataMgr.SaveString(NormalKeysEnum.PowerTime.ToString(), lastGetTime);
        }
        else
        {
            power_time = double.Parse(lastGetTime);
        }

        var dis_time = now_time - power_time;//相差的时间

        // With less than one whole second elapsed, the method returns before the periodic re-run
        // is scheduled.
        if ((int)dis_time == 0)
        {
            Debug.Log("刚上游戏" + dis_time);
            IsShowTimeDown();
            return;
        }
        // With a 300 s period and 750 s elapsed, points is 2 and remainder is 150, so 2 points are
        // granted and RecoverTime becomes 150.
        int points = (int)dis_time / int.Parse(GameSetting.GetValueByID(12));//体力增加
        int remainder = (int)dis_time % int.Parse(GameSetting.GetValueByID(12));//倒计时
        Debug.LogFormat("余数:{0}  商:{1}", remainder, points);
        if (points > 0)
        {
            RecoverPower(points);
        }
        // Both branches give "period minus remainder". The first uses the absolute remainder, so a
        // negative elapsed time of -50 s with a 300 s period gives 300 - 50 = 250, and no points
        // are granted.
        if (dis_time <= float.Parse(GameSetting.GetValueByID(12)))
        {
            RecoverTime = (float.Parse(GameSetting.GetValueByID(12)) - Mathf.Abs(remainder));
        }
        else
        {
            RecoverTime = float.Parse(GameSetting.GetValueByID(12)) - ((int)dis_time) % (int.Parse(GameSetting.GetValueByID(12)));
        }
        Debug.Log(RecoverTime);
        // Re-runs once per recovery period while enabled; OnDisable cancels it.
        Invoke("FreshPowerTime", float.Parse(GameSetting.GetValueByID(12)));
    }

    public override void CloseFun()
    {
        TweenHideOrShow(coinPanelTrans, false, 1, 250, TweenType.up);
        // Only the diamond tween destroys the object on completion; all three tweens share the
        // same duration and distance.
        TweenHideOrShow(diamondPanelTrans, false, 1, 250, TweenType.up).OnComplete(() => { Destroy(gameObject); });
        TweenHideOrShow(PowerTrans, false, 1, 250, TweenType.up);
    }
    public override void ShowFun() {
        base.ShowFun();
        if (GameManager.Instance.gameStatus == GameStatus.Settlement)
        {
            diamondPanelTrans.gameObject.SetActive(false);
        }
        int CurrentJewel = DataMgr.GetInt(NormalKeysEnum.Jewel.ToString(), 0);
        jewelTxt.text = MoneyTools.GetValue(CurrentJewel.ToString());
        goldTxt.text = MoneyTools.GetValue(DataMgr.GetString(NormalKeysEnum.Gold.ToString(), ""));
        TweenHideOrShow(coinPanelTrans, true, 1, 250, TweenType.up);
        TweenHideOrShow(diamondPanelTrans, true, 1, 250, TweenType.up);
        TweenHideOrShow(PowerTrans, true, 1, 250, TweenType.up);
    }

    private void OnDisable()
    {
        // Stops the periodic FreshPowerTime. OnEnable restarts it and recomputes recovery from the
        // saved time.
        CancelInvoke("FreshPowerTime");
    }

    private void OnDestroy()
    {
        Assets.Scripts.EventCenterController.MEventCenter.RemoveListener<GameStatus>(Assets.Scripts.EventCenterController.MEventType.OnChangeGameStatus, OnChangeGameStatus);
        Assets.Scripts.EventCenterController.MEventCenter.RemoveListener<int, Transform>(Assets.Scripts.EventCenterController.MEventType.OnJewelChanged, OnJewelChanged);
        Assets.Scripts.EventCenterController.MEventCenter.RemoveListener<string, Transform>(Assets.Scripts.EventCenterController.MEventType.OnGoldChanged, OnGoldChanged);
        Assets.Scripts.EventCenterController.MEventCenter.RemoveListener<int, Transform>(Assets.Scripts.EventCenterController.MEventType.OnChangePower, OnPowerChanged);
    }
}
