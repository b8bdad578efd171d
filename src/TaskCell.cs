/*
 * Displays one daily task row and handles its claim button. Init must run before Start, because
 * Start reads the mission that Init sets. Init loads the saved MissionInfo JSON under TaskInfo
 * plus the mission's Des, defaulting to count 0 and CantGet. Start fills the labels, derives the
 * status from the count and orders the row, with claimable rows first and claimed rows last.
 * Claiming grants the award, saves the AlreadyGet status and broadcasts events so the jewel
 * counter and task tips refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskCell : MonoBehaviour {
    public Text TaskDes;
    public Text JewelAwardText;
    public Image Process;
    public Image ProcessGrey;
    public Text PrecessText;
    public Button GetBtn;
    public Image AlreadyIma;
    public Image CantIma;
    public Text BtnText;
    public int Count;
    public MissionStatuEnum taskStatu;
    public MissionTypeEnum typeEnum;
    public Mission task;

    private void Awake() {
        Assets.Scripts.EventCenterController.MEventCenter.AddListener<MissionInfo>(Assets.Scripts.EventCenterController.MEventType.OnTaskTimesChange, OnTaskCountChanged);
    }


    void Start() {
        InitUI();
        GetBtnStatus();
        OptionUI();
        GetBtn.onClick.AddListener(() => {
            AudioController.Instance.OnBtnClickSound();
            if (taskStatu == MissionStatuEnum.CanGet) {
                TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.btn_daily_receive);
            }
            // Every click calls GetAward with multiplier "1"; the status checks live in GetAward,
            // and the analytics event is sent only when a claim is possible.
            GetAward("1");
        });
    }

    public void Init(Mission mission) {
        task = mission;
        MissionInfo missionInfo = JsonUtility.FromJson<MissionInfo>(DataMgr.GetMission((NormalKeysEnum.TaskInfo.ToString() + task.Des), JsonUtility.ToJson(new MissionInfo() {
            ID = task.ID,
            M_Count = 0,
            MissionStatu = MissionStatuEnum.CantGet
        })));
        Count = missionInfo.M_Count;
        taskStatu = missionInfo.MissionStatu;
        typeEnum = (MissionTypeEnum)task.TargetType;

    }

    /// <summary>
    /// 更新任务Cell显示
    /// </summary>
    /// <param name="missionInfo"></param>
    private void OnTaskCountChanged(MissionInfo missionInfo) {
        // Only the count is updated; the labels and status stay as drawn until they are rebuilt.
        if (task.ID == missionInfo.ID) {
            Count = missionInfo.M_Count;
        }
    }

    private void InitUI() {
        TaskDes.text = task.Des;
        // Award entries have the form "itemId:amount". The label shows the amount after the colon.
        JewelAwardText.text = task.Award[0].Split(':')[1];
        PrecessText.text = Count + "/" + task.Count;
        Process.fillAmount = Count * 1.0f / task.Count;
    }

    private void GetBtnStatus() {
        // A saved AlreadyGet is kept. Otherwise the status follows the count: 3 of 5 is CantGet,
        // and 5 of 5 is CanGet.
        if (taskStatu == MissionStatuEnum.AlreadyGet) {
            taskStatu = MissionStatuEnum.AlreadyGet;
            return;
        }
        if (Count < task.Count) {
            taskStatu = MissionStatuEnum.CantGet;
        }
        if (Count >= task.Count) {
            taskStatu = MissionStatuEnum.CanGet;
        }

    }

    private void OptionUI() {
        switch (taskStatu) {
            case MissionStatuEnum.AlreadyGet:
                Process.fillAmount = 1f;
                AlreadyIma.gameObject.SetActive(true);
                BtnText.text = "已领取";
                PrecessText.text = task.Count + "/" + task.Count;
                ProcessGrey.gameObject.SetActive(true);
                // Claimed rows move to the end of the list, and claimable rows to the start.
                transform.SetAsLastSibling();
                break;
            case MissionStatuEnum.CanGet:
                AlreadyIma.gameObject.SetActive(false);
                BtnText.text = "领取";
                PrecessText.text = task.Count + "/" + task.Count;
                transform.SetAsFirstSibling();
                break;
            case MissionStatuEnum.CantGet:
                CantIma.gameObject.SetActive(true);

                // Win and kill tasks keep the button active as a "go" shortcut into a fight, so
                // the disabling below does not run for them.
                if (typeEnum == MissionTypeEnum.OnSucceed || typeEnum == MissionTypeEnum.OnKillGerm) {
                    BtnText.text = "前往";
                    return;
                }
                BtnText.text = "未达成";
                CantIma.gameObject.SetActive(false);
                // Other task types get a hidden, non-clickable button, and the CantIma activated
                // above is hidden again here.
                GetBtn.enabled = false;
                GetBtn.GetComponent<Image>().enabled = false;
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// 领取任务
    /// </summary>
    /// <param name="times">领取倍数</param>
    public void GetAward(string times) {

        if (taskStatu == MissionStatuEnum.AlreadyGet) {
            GetBtn.enabled = false;
            return;
        }
        if (taskStatu == MissionStatuEnum.CantGet) {
            // The shortcut starts a fight and switches the status to Fightting, which makes the
            // currency and idle-reward panels close through their status listeners. It then
            // destroys the open task panel.
            if (typeEnum == MissionTypeEnum.OnSucceed) {
                EnemySpawn.Instance.StartGame();
                GameManager.Instance.ChangeStatus(GameStatus.Fightting);
                Destroy(UIManager.instance.uiPanels[UIPanelEnum.TaskPanel.ToString()].gameObject);
                TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.btn_daily_go);
                return;
            }
            if (typeEnum == MissionTypeEnum.OnKillGerm) {
                EnemySpawn.Instance.StartGame();
                GameManager.Instance.ChangeStatus(GameStatus.Fightting);
                Destroy(UIManager.instance.uiPanels[UIPanelEnum.TaskPanel.ToString()].gameObject);
                TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.btn_daily_go);
                return;
            }
            TipsPools.Instance.InstantiateTips("请去完成任务");

            return;
        }
        if (taskStatu == MissionStatuEnum.CanGet) {
            // For award "2:10", the item ID is 2 and the amount string "10" is combined with times
            // through MoneyTools.TwoMultiply.
            var num = MoneyTools.TwoMultiply(times, task.Award[0].Split(':')[1]);
            Item.GetOrCostItem(int.Parse(task.Award[0].Split(':')[0]), num, ItemExcuteType.add, transform, RewardGetPanelSourcesEnum.dailyTask);
            taskStatu = MissionStatuEnum.AlreadyGet;
            // The saved entry records AlreadyGet with the current count, so the row stays claimed
            // after a reload.
            DataMgr.SaveMission((NormalKeysEnum.TaskInfo.ToString() + task.Des), JsonUtility.ToJson(new MissionInfo() { ID = task.ID, M_Count = Count, MissionStatu = MissionStatuEnum.AlreadyGet }));
            // A null sender makes CurrencyPanel redraw the jewel counter at once from the stored
            // value; the amount argument is not used there.
            Assets.Scripts.EventCenterController.MEventCenter.Broadcast<int, Transform>(Assets.Scripts.EventCenterController.MEventType.OnJewelChanged, int.Parse(num), null);
            // Re-running the status check and layout moves this row to the end as claimed.
            GetBtnStatus();
            OptionUI();
            Assets.Scripts.EventCenterController.MEventCenter.Broadcast(Assets.Scripts.EventCenterController.MEventType.OnCheckHaveNewTip);
            TaskPanel.instance.CheckIsCanGet();
            return;
        }
    }


    private void OnDestroy() {
        Assets.Scripts.EventCenterController.MEventCenter.RemoveListener<MissionInfo>(Assets.Scripts.EventCenterController.MEventType.OnTaskTimesChange, OnTaskCountChanged);
    }
}
