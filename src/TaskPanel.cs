/*
 * Shows the daily task list and lets the player claim finished tasks by watching an ad. Start
 * builds one TaskCell per task, wires the buttons and then decides from the cells' taskStatu
 * whether the claim buttons are visible; both claim buttons run their reward only inside the ad
 * SDK's completion callback. CheckHaveNewTip answers the same question from saved mission data
 * without a panel instance, so it can be called while the panel is closed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 每日任务界面
/// </summary>
public class TaskPanel : UIPanelBase
{
    /// <summary>
    /// Set in Awake to the latest panel created; it is not cleared when the panel is destroyed.
    /// </summary>
    public static TaskPanel instance;
    public Button CloseBtn;
    public Button GetFiveBtn;
    public Button GetAllBtn;
    public Transform Parent;
    public GameObject TaskCell;
    /// <summary>
    /// Replaced in Init by the list returned for group 1.
    /// </summary>
    public List<Mission> tasks = new List<Mission>();
    public Animator uiAnimator;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Init();
        GetFiveBtn.onClick.AddListener(() =>
        {
            AD_SDK.instance.ShowVideo(ADPointEnum.AD5, () =>
            {
                AudioController.Instance.OnBtnClickSound();
                FiveAward();
                TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.btn_daily_receive_AD);
            });
        });
        GetAllBtn.onClick.AddListener(() =>
        {
            AD_SDK.instance.ShowVideo(ADPointEnum.AD4, () =>
            {
                AudioController.Instance.OnBtnClickSound();
                AllAward();
                TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.btn_daily_receiveAll_AD);
            });
        });
        CloseBtn.onClick.AddListener(() =>
        {
            AudioController.Instance.OnBtnClickSound();
            TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.btn_daily_close);
            CloseFun();
        });
        CheckIsCanGet();
    }

    private void Init()
    {
        // Builds one cell per mission of group 1, in the order GetTaskData returns them.
        tasks = Mission.GetTaskData(1);
        for (int i = 0; i < tasks.Count; i++)
        {
            GameObject go = Instantiate(TaskCell, Parent);
            go.GetComponent<TaskCell>().Init(tasks[i]);
        }
    }

    /// <summary>
    /// 检查是否有可领取奖励
    /// </summary>
    public void CheckIsCanGet()
    {
        // Ends with both buttons shown if any cell is CanGet, because the loop breaks there;
        // otherwise each pass hides them. With no cells the buttons keep their current state.
        for (int i = 0; i < Parent.childCount; i++)
        {
            if (Parent.GetChild(i).GetComponent<TaskCell>().taskStatu == MissionStatuEnum.CanGet)
            {
                GetFiveBtn.gameObject.SetActive(true);
                GetAllBtn.gameObject.SetActive(true);
                break;
            }
            else
            {
                GetFiveBtn.gameObject.SetActive(false);
                GetAllBtn.gameObject.SetActive(false);
            }
        }
    }


    public static bool CheckHaveNewTip()
    {
        bool haveNewTip = false;

        List<Mission> tasks = Mission.GetTaskData(1);
        foreach (var task in tasks)
        {
            // The key is NormalKeysEnum.TaskInfo's name followed by the task's Des, read from the
            // mission store; "" means no record yet.
            string missionInfoStr = DataMgr.GetMission(NormalKeysEnum.TaskInfo.ToString() + task.Des);
            if (missionInfoStr != "")
            {
                // The stored text is a JSON MissionInfo, so its MissionStatu can be checked here.
                var missionInfo = JsonUtility.FromJson<MissionInfo>(missionInfoStr);
                if (missionInfo.MissionStatu == MissionStatuEnum.CanGet)
                {
                    haveNewTip = true;
                    break;
                }
            }
        }

        return haveNewTip;
    }

    private void FiveAward()
    {
        for (int i = 0; i < Parent.childCount; i++)
        {
            // Reads the first child on every pass and stops at the first pass where that cell
            // isn't CanGet, so at most childCount claims happen.
            TaskCell task = Parent.GetChild(0).GetComponent<TaskCell>();
            if (task.taskStatu != MissionStatuEnum.CanGet)
            {
                break;
            }
            else
            {
                // Claims with the argument "5" and hides both buttons after each claim; AllAward
                // passes "1" instead.
                task.GetAward("5");
                GetFiveBtn.gameObject.SetActive(false);
                GetAllBtn.gameObject.SetActive(false);
            }
        }
    }

    private void AllAward()
    {
        for (int i = 0; i < Parent.childCount; i++)
        {
            TaskCell task = Parent.GetChild(0).GetComponent<TaskCell>();
            if (task.taskStatu != MissionStatuEnum.CanGet)
            {
                break;
            }
            else
            {
                task.GetAward("1");
            }
        }
    }

    public override void ShowFun()
    {
        base.ShowFun();
        FadeInOrOut(0.5f);
        TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.state_daily_enter);
    }

    public override void CloseFun()
    {
        // The destroy is delayed 0.5 s so the Exit animation can play; the next ShowUIPanel for
        // this name then creates a fresh panel.
        Destroy(gameObject, 0.5f);
        uiAnimator.SetTrigger("Exit");
    }
}
