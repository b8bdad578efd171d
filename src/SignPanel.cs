/*
 * Daily sign-in. InitData loads the sign list and the saved SignInfo JSON from the SignDay key,
 * defaulting to timeSpan "0" and count 0, and hands each entry to a SignCell along with server
 * time. OptionUI shows the claim buttons or the already-claimed tip based on the static
 * CheckHaveNewTip. That check is true only once server time is known and the stored time is not
 * today. GetReward claims the first claimable cell, once or three times after the AD1 video, then
 * closes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.EventCenterController;

/// <summary>
/// 签到面板
/// </summary>
public class SignPanel : UIPanelBase
{
    public Button closeBtn;
    public Button getBtn;
    public Button getDoubleBtn;
    /// <summary>
    /// 签到物品
    /// </summary>
    [HideInInspector]
    public SignObj sign;
    /// <summary>
    /// 已经获取的次数
    /// </summary>
    public int areadyGetTime;
    /// <summary>
    /// 签到物品格子
    /// </summary>
    public List<SignCell> signCells;
    /// <summary>
    /// 已领取
    /// </summary>
    public GameObject areadyGetTip;

    public Animator uiAnimator;

    void Awake()
    {
        OptionBtn();
        // Both events re-run OptionUI, so the buttons follow server time and record changes while
        // the panel is open.
        MEventCenter.AddListener(MEventType.OnGetServerTimeSucc, OptionUI);
        MEventCenter.AddListener(MEventType.SignInfoChanged, OptionUI);
    }

    /// <summary>
    /// 按钮绑定事件
    /// </summary>
    private void OptionBtn()
    {
        closeBtn.onClick.AddListener(()=> 
        {
            AudioController.Instance.OnBtnClickSound();
            TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.btn_sign_close);
            CloseFun();
        });

        getBtn.onClick.AddListener(() =>
        {
            AudioController.Instance.OnBtnClickSound();
            GetReward(1);
            TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.btn_sign_normal);
            MEventCenter.Broadcast(MEventType.OnCheckHaveNewTip);
        });
        getDoubleBtn.onClick.AddListener(() =>
        {
            AD_SDK.instance.ShowVideo(ADPointEnum.AD1, () =>
            {
                AudioController.Instance.OnBtnClickSound();
                GetReward(3);
                MEventCenter.Broadcast(MEventType.OnCheckHaveNewTip);
                TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.btn_sign_AD);
            });
        });
    }

    public override void ShowFun()
    {
        base.ShowFun();
        FadeInOrOut(0.5f,true);
        // Cells are rebuilt from the database and the record on every show.
        InitData();
        //初始化UI
        OptionUI();
        TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.state_sign_enter);
    }

    public override void CloseFun()
    {
        uiAnimator.SetTrigger("Exit");
        Destroy(gameObject,0.5f);
    }



    /// <summary>
    /// 初始化数据
    /// </summary>
    public void InitData()
    {
        //从DB拉取数据
        sign = Sign.GetSignList();
        //获取当前时间
        double curTimeSpan = ServerTime.instance.GetDateTime();
        //获取今日签到记录
        string signRecord = DataMgr.GetString(NormalKeysEnum.SignDay.ToString("G"));
        SignInfo playerSignInfo = new SignInfo();
        // An empty record means the player has never signed in, so defaults are used.
        if (signRecord == "")
        {
            playerSignInfo.timeSpan = "0";
            playerSignInfo.signCount = 0;
        }
        else
        {
             playerSignInfo = JsonUtility.FromJson<SignInfo>(signRecord);
        }

        //设置数据
        for (int i = 0; i < sign.sign.Count; i++)
        {
            signCells[i].Init(sign.sign[i], playerSignInfo,curTimeSpan);
        }
    }

    /// <summary>
    /// 初始化UI
    /// </summary>
    private void OptionUI()
    {
        if (CheckHaveNewTip())
        {
            getBtn.gameObject.SetActive(true);
            getDoubleBtn.gameObject.SetActive(true);
            areadyGetTip.SetActive(false);
        }
        else
        {
            getBtn.gameObject.SetActive(false);
            getDoubleBtn.gameObject.SetActive(false);
            areadyGetTip.SetActive(true);
        }
    }

    /// <summary>
    /// 领奖
    /// </summary>
    /// <param name="time">次数(1次，3次)</param>
    public void GetReward(int time)
    {
        // Only the first claimable cell is claimed. With none, nothing happens and the panel stays
        // open.
        foreach (SignCell signCell in signCells)
        {
            if (signCell.rewardGetStatus == RewardGetStatusEnum.CanGet)
            {
                signCell.GetFun(time);
                CloseFun();
                break;
            }
        }
    }

    /// <summary>
    /// 检查是否应该弹出新提示
    /// </summary>
    /// <returns></returns>
    public static bool CheckHaveNewTip()
    {
        // Without server time this returns false, so no dot or auto-open appears before time sync.
        if (ServerTime.instance.getTimeIsSucc)
        {
            //获取今日签到记录
            string signRecord = DataMgr.GetString(NormalKeysEnum.SignDay.ToString("G"));
            SignInfo playerSignInfo = new SignInfo();
            //为空，表明是第一次
            if (signRecord != "")
            {
                playerSignInfo = JsonUtility.FromJson<SignInfo>(signRecord);
                // The stored timeSpan string is converted to a long for the same-day test.
                if (ServerTime.instance.CheckIsSameDay(System.Convert.ToInt64(playerSignInfo.timeSpan)))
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
                return true;
            }

        }
        else
        {
            return false;
        }  
    }

    void OnDestroy()
    {
        // These mirror the listeners added in Awake.
        MEventCenter.RemoveListener(MEventType.OnGetServerTimeSucc, OptionUI);
        MEventCenter.RemoveListener(MEventType.SignInfoChanged, OptionUI);
    }
}
