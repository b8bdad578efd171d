/*
 * Shows the achievement list. On Start it spawns one AchCell per record from
 * Mission.GetAchieveData(2) under Parent, shows the saved cup count, and wires the close and
 * claim-all buttons. The cup label is refreshed whenever OnReFreshAchUI is broadcast, and that
 * listener is removed again in OnDestroy. CheckHaveNewTip is static and reads saved progress
 * directly, so it can be called without the panel being open.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchPanel : UIPanelBase
{
    public static AchPanel Instance;
    public List<Mission> Achs = new List<Mission>();
    public Button CloseBtn;
    public Text CupText;
    public int CupAmount;  //当前账户的杯子的总数量
    public Transform Parent;
    public GameObject AchCell;
    public Button GetAllBtn;//领取全部按钮
    public Animator uiAnimator;

    private void Awake()
    {
        Instance = this;
        Assets.Scripts.EventCenterController.MEventCenter.AddListener(Assets.Scripts.EventCenterController.MEventType.OnReFreshAchUI, ReFreshUI);
    }
    private void Start()
    {
        Init();
        CupText.text = DataMgr.GetInt(NormalKeysEnum.Cups.ToString(), 0).ToString();
        CloseBtn.onClick.AddListener(() => {
            AudioController.Instance.OnBtnClickSound();
            CloseFun();
            TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.btn_achieve_close);
        });
        GetAllBtn.onClick.AddListener(() => {
            // The claim-all grant runs only inside the ShowVideo completion callback, so nothing
            // is claimed until the ad reports completion.
            AD_SDK.instance.ShowVideo(ADPointEnum.AD8, () => {
                AudioController.Instance.OnBtnClickSound();
                GetFiveAward();
                TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.btn_achieve_receive_AD);
            });
        });
    }

    private void ReFreshUI() {
        CupText.text = DataMgr.GetInt(NormalKeysEnum.Cups.ToString(), 0).ToString();
    }


    public void Init()
    {
        Achs = Mission.GetAchieveData(2);
        for (int i = 0; i < Achs.Count; i++)
        {
            GameObject GO = GameObject.Instantiate(AchCell, Parent);
            AchCell achCell = GO.GetComponent<AchCell>();
            achCell.Init(Achs[i]);
        }
    }
    /// <summary>
    /// 检测成就是否有可以领取状态
    /// </summary>
    /// <returns></returns>
    public static bool CheckHaveNewTip() {
        // Saved progress is MissionInfo JSON stored under the key AchInfo plus the mission's Des.
        // A missing entry comes back as "" and is skipped, and the scan stops at the first entry
        // whose status is CanGet.
        bool have = false;
        var achDates = Mission.GetTaskData(2);
        foreach (var item in achDates) {
            var json = DataMgr.GetMission((NormalKeysEnum.AchInfo.ToString() + item.Des), "");
            if (json == "")
                continue;
            var missionInfo = JsonUtility.FromJson<MissionInfo>(json);
            if (missionInfo.MissionStatu == MissionStatuEnum.CanGet) {
                have = true;
                break;
            }
        }
        return have;
    }

    void GetFiveAward() {
        // Each pass reads the first child and claims it with multiplier "5". The loop ends early
        // at the first cell not in CanGet and runs at most as many times as there were children
        // when it started.
        for (int i = 0; i < Parent.childCount; i++) {
            var achCell = Parent.GetChild(0).GetComponent<AchCell>();
            if (achCell.AchStatu != MissionStatuEnum.CanGet) {
                break;
            }
            achCell.GetAward("5");
        }
    }

    public override void ShowFun()
    {
        base.ShowFun();
        FadeInOrOut(0.5f, true);
        TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.state_achieve_enter);
    }
    public override void CloseFun()
    {
        // The 0.5 s delay leaves time for the Exit trigger set on the next line to play before the
        // object is removed.
        Destroy(gameObject, 0.5f);
        uiAnimator.SetTrigger("Exit");
    }

    private void OnDestroy() {
        Assets.Scripts.EventCenterController.MEventCenter.RemoveListener(Assets.Scripts.EventCenterController.MEventType.OnReFreshAchUI, ReFreshUI);
    }
}
