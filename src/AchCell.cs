/*
 * Shows one achievement row: its description, reward amounts, progress bar and a claim button
 * whose look follows the row's status. Init loads the saved count and status and must run before
 * Start, which draws the row, works out the status and applies it. A row with a prerequisite reads
 * the status of a sibling row under the same parent and stays locked and hidden until that sibling
 * is claimed. Claiming grants the items and saves the claimed status. It then unlocks the first
 * follow-up sibling and re-sorts the rows so that claimable ones lead and claimed ones trail.
 */
using Assets.Scripts.EventCenterController;
using UnityEngine;
using UnityEngine.UI;

public class AchCell : MonoBehaviour
{
    public Text AchDes; //成就描述

    public Image Process;     //当前进度(彩色)
    public Image ProcessGrey; //当前进度(灰色)

    public Text ProcessText;    //进度Text
    public Text JewelAwardText; //宝石数Text
    public Text CupAwardText;   //杯数Text

    public Button GetBtn; //领取按钮

    public Image AlreadyIma;  //已领取图片
    public Image CantIma;     //未达成图片
    public Text BtnText;      //按钮中的Text

    public Mission Ach; //成就

    /// <summary>
    /// Set from saved data in Init and from OnAchTimesChange broadcasts for this ID. A broadcast
    /// only updates the number; it does not redraw the row.
    /// </summary>
    public int Count;  //已完成的次数

    /// <summary>
    /// Starts as the saved status and is recomputed by GetBtnStatus. Sibling rows read it to decide
    /// whether their follow-up is unlocked.
    /// </summary>
    public MissionStatuEnum AchStatu;

    public MissionTypeEnum typeEnum; //成就类型

    /// <summary>
    /// Scratch result of GetAwardType, reset to "0" on every call.
    /// </summary>
    private string type_Amount; //奖励数量


    void Awake()
    {
        // Subscribed here and removed in OnDestroy, so a destroyed row gets no further callbacks.
        MEventCenter.AddListener<MissionInfo>(MEventType.OnAchTimesChange,OnAchCountChanged);
    }

    void Start()
    {
        // The order matters: InitUI needs Ach from Init, GetBtnStatus settles AchStatu, and
        // OptionUI draws from that status.
        InitUI();

        GetBtnStatus();

        OptionUI();

        GetBtn.onClick.AddListener(() =>
        {
            AudioController.Instance.OnBtnClickSound();

            // The analytics event is sent only for a real claim; GetAward itself also handles the
            // go and hint cases.
            if (AchStatu == MissionStatuEnum.CanGet)
                TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.btn_achieve_receive);

            GetAward();
        });
    }

    //初始化
    public void Init(Mission mission)
    {
        Ach = mission;

        // The save key is the AchInfo key name plus the description. With no saved record, the
        // count falls back to 0 and the status to None, so a new achievement starts empty.
        var missionData = DataMgr.GetMission(NormalKeysEnum.AchInfo.ToString() + Ach.Des,
            JsonUtility.ToJson(new MissionInfo {ID = Ach.ID, M_Count = 0, MissionStatu = MissionStatuEnum.None}));
        var thisInfo = JsonUtility.FromJson<MissionInfo>(missionData);

        Count = thisInfo.M_Count;

        AchStatu = thisInfo.MissionStatu;

        // TargetType holds the numeric value of MissionTypeEnum.
        typeEnum = (MissionTypeEnum) Ach.TargetType;
    }

    void OnAchCountChanged(MissionInfo missionInfo)
    {
        if(Ach.ID==missionInfo.ID)
            Count = missionInfo.M_Count;
    }

    //UI
    void InitUI()
    {
        AchDes.text = Ach.Des; //成就描述显示

        JewelAwardText.text = GetAwardType("2"); //宝石数显示
        CupAwardText.text = GetAwardType("4"); //杯数显示

        // The float cast in the fill below avoids integer division: a count of 3 against a target
        // of 10 fills 0.3 rather than 0.
        ProcessText.text = Count + "/" + Ach.Count;

        //计算当前进度
        Process.fillAmount = (float) Count / Ach.Count;

        // Cup achievements pay only jewels (see GetAward), so the cup reward is hidden and the
        // jewel label moves into its place.
        if (typeEnum == MissionTypeEnum.OnCups)
        {
            transform.Find("Cups").gameObject.SetActive(false);
            transform.Find("Jewel").localPosition=new Vector3(70,-7,0);
        }
    }

    #region BtnStatu

    /// <summary>
    /// A row whose PreMission is the string "null" depends only on its count: 10 of 10 gives
    /// CanGet, 9 of 10 gives CantGet. Otherwise it finds the sibling whose ID equals PreMission and
    /// stays Onlock until that sibling is AlreadyGet. If no sibling matches, the status loaded in
    /// Init is kept. Every child of the parent must carry an AchCell with Ach set.
    /// </summary>
    void GetBtnStatus()
    {
        if (AchStatu == MissionStatuEnum.AlreadyGet) //已领取
        {
            AchStatu = MissionStatuEnum.AlreadyGet;
        }
        else if (Ach.PreMission == "null")
        {
            if (Count < Ach.Count)
                AchStatu = MissionStatuEnum.CantGet;

            if (Count >= Ach.Count)
                AchStatu = MissionStatuEnum.CanGet;
        }
        else
        {
            for (int i = 0; i < transform.parent.childCount; i++)
            {
                if (transform.parent.GetChild(i).GetComponent<AchCell>().Ach.ID == int.Parse(Ach.PreMission))
                {
                    if (transform.parent.GetChild(i).GetComponent<AchCell>().AchStatu == MissionStatuEnum.AlreadyGet)
                    {
                        if (Count < Ach.Count)
                            AchStatu = MissionStatuEnum.CantGet;

                        if (Count >= Ach.Count)
                            AchStatu = MissionStatuEnum.CanGet;
                    }
                    else
                    {
                        AchStatu = MissionStatuEnum.Onlock;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Claimed rows move to the end of the parent and claimable rows to the front, so the final
    /// order depends on the order in which the rows run this.
    /// </summary>
    void OptionUI()
    {
        switch (AchStatu)
        {
            case MissionStatuEnum.AlreadyGet: //已领取

                transform.SetAsLastSibling();

                // A claimed row always shows full progress, whatever count is stored.
                ProcessText.text = Ach.Count + "/" + Ach.Count;

                Process.fillAmount = 1;

                AlreadyIma.gameObject.SetActive(true);
                ProcessGrey.gameObject.SetActive(true);

                gameObject.SetActive(true);

                BtnText.text = "已领取";

                break;

            case MissionStatuEnum.Onlock: //未解锁

                // A locked row is hidden entirely until a prerequisite claim in GetAward
                // reactivates it.
                gameObject.SetActive(false);

                break;

            case MissionStatuEnum.CanGet: //可领取

                AlreadyIma.gameObject.SetActive(false);
                transform.SetAsFirstSibling();

                ProcessText.text = Ach.Count + "/" + Ach.Count;

                BtnText.text = "领取";

                break;

            case MissionStatuEnum.CantGet: //不可领取

                // The not-reached image stays on only for the go types; the branch below turns it
                // off again for every other type.
                CantIma.gameObject.SetActive(true);

                // Win and kill achievements keep the button as a "go" shortcut into a fight; other
                // types disable it.
                if (typeEnum == MissionTypeEnum.OnSucceed || typeEnum == MissionTypeEnum.OnKillGerm)
                {
                    // Win and kill rows keep the button clickable so that GetAward can start a
                    // fight.
                    BtnText.text = "前往";

                    break;
                }

                BtnText.text = "未达成";

                CantIma.gameObject.SetActive(false);

                // Turning off both the Button and its Image removes both the click and the visible
                // button.
                GetBtn.enabled = false;

                GetBtn.GetComponent<Image>().enabled = false;

                break;

            default:
                break;
        }
    }

    #endregion

    #region AwardGet

    /// <summary>
    /// times scales only the jewel reward. For example, an award of "2:50" with times "2" gives 100
    /// jewels through MoneyTools.TwoMultiply, while cups are always granted unscaled.
    /// </summary>
    public void GetAward(string times = "1")
    {
        if (AchStatu == MissionStatuEnum.AlreadyGet)
        {
            GetBtn.enabled = false;
            return;
        }

        if (AchStatu == MissionStatuEnum.CantGet) //不可领取状态
        {
            // Win and kill achievements both start a fight and close the achievement panel.
            if (typeEnum == MissionTypeEnum.OnSucceed)
            {
                // The fight is started before the achievement panel is destroyed. The panel is
                // looked up by its enum name in UIManager.uiPanels.
                Singleton<EnemySpawn>.Instance.StartGame();
                Singleton<GameManager>.Instance.ChangeStatus(GameStatus.Fightting);
                
                Destroy(UIManager.instance.uiPanels[UIPanelEnum.AchPanel.ToString()].gameObject);
                
                TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.btn_achieve_go);
            }
            else if (typeEnum == MissionTypeEnum.OnKillGerm)
            {
                Singleton<EnemySpawn>.Instance.StartGame();
                Singleton<GameManager>.Instance.ChangeStatus(GameStatus.Fightting);
                Destroy(UIManager.instance.uiPanels[UIPanelEnum.AchPanel.ToString()].gameObject);
                
                TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.btn_achieve_go);
            }
            else
            {
                // Any other type only shows a hint tip; the status is left as it is.
                Singleton<TipsPools>.Instance.InstantiateTips("请去完成任务");
            }
        }

        //可以领取
        if (AchStatu == MissionStatuEnum.CanGet)
        {
            string jewelAmount = MoneyTools.TwoMultiply(GetAwardType("2"), times);
            //当是杯数类型的成就时，只加宝石不加杯数
            if (typeEnum == MissionTypeEnum.OnCups)
            {
                Item.GetOrCostItem(2, jewelAmount, ItemExcuteType.add, transform,RewardGetPanelSourcesEnum.achievement);
            }
            else
            {
                Item.GetOrCostItem(2, jewelAmount, ItemExcuteType.add, transform,RewardGetPanelSourcesEnum.achievement);
                Item.GetOrCostItem(4, GetAwardType("4"), ItemExcuteType.add, transform,RewardGetPanelSourcesEnum.achievement);
            }

            MEventCenter.Broadcast(MEventType.OnReFreshAchUI);

            // The status is set before the save and before the sibling scan, so the follow-up's
            // GetBtnStatus already sees this row as claimed.
            AchStatu = MissionStatuEnum.AlreadyGet;

            //本地化
            DataMgr.SaveMission(NormalKeysEnum.AchInfo.ToString() + Ach.Des,
                JsonUtility.ToJson(new MissionInfo {ID = Ach.ID, M_Count = Count, MissionStatu = MissionStatuEnum.AlreadyGet}));
            //更新任务状态
            Mission.GetSameTypeAchData(Ach.TargetType);

            // Only the first sibling that names this row as its PreMission is unlocked, because
            // the loop breaks after it.
            for (int i = 0; i < transform.parent.childCount; i++)
            {
                AchCell Achchild = transform.parent.GetChild(i).GetComponent<AchCell>();

                if (Achchild.Ach.PreMission != "null" && Ach.ID == int.Parse(Achchild.Ach.PreMission))
                {
                    // A follow-up with no saved record starts, as in Init, at count 0.
                    var missionData = DataMgr.GetMission(NormalKeysEnum.AchInfo.ToString() + Achchild.Ach.Des,
                        JsonUtility.ToJson(new MissionInfo {ID = Achchild.Ach.ID, M_Count = 0, MissionStatu = MissionStatuEnum.None}));

                    var info = JsonUtility.FromJson<MissionInfo>(missionData);

                    // The saved count sets the follow-up's first status: a saved 5 against a
                    // target of 5 makes it CanGet at once.
                    if (info.M_Count >= Achchild.Ach.Count)
                    {
                        Debug.LogFormat("当前完成次数{0},需要完成的次数{1},当前任务描述{2}",info.M_Count,Achchild.Ach.Count,Achchild.Ach.Des);
                        Achchild.AchStatu = MissionStatuEnum.CanGet;
                    }
                    else
                    {
                        Achchild.AchStatu = MissionStatuEnum.CantGet;
                    }

                    // Reactivates the row that OptionUI hid while it was Onlock.
                    transform.parent.GetChild(i).gameObject.SetActive(true);

                    //本地化
                    DataMgr.SaveMission(NormalKeysEnum.AchInfo.ToString() + Achchild.Ach.Des,
                        JsonUtility.ToJson(new MissionInfo
                            {ID = Achchild.Ach.ID, M_Count = Achchild.Count, MissionStatu = Achchild.AchStatu}));

                    Achchild.GetBtnStatus();
                    Achchild.OptionUI();

                    break;
                }
            }

            // Redraws this row as AlreadyGet, which also moves it to the end of the list.
            GetBtnStatus();
            OptionUI();

            MEventCenter.Broadcast(MEventType.OnCheckHaveNewTip);
        }
    }
    #endregion

    //获取奖励
    public string GetAwardType(string typeID)
    {
        // Award entries are "type:amount" strings. The first entry whose type matches wins, and
        // "0" is returned when none matches. For example, {"2:50","4:3"} with "4" returns "3".
        type_Amount = "0";
        for (int i = 0; i < Ach.Award.Length; i++)
        {
            string[] typeAndAmount = Ach.Award[i].Split(':');
            if (typeAndAmount[0] == typeID)
            {
                type_Amount = typeAndAmount[1];

                break;
            }
        }

        return type_Amount;
    }

    void OnDestroy()
    {
        MEventCenter.RemoveListener<MissionInfo>(MEventType.OnAchTimesChange,OnAchCountChanged);
    }
}
