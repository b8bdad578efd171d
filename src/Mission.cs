/*
 * Keeps a table of mission rows loaded once from the "Mission" JSON config, and tracks the
 * player's progress on each row as a MissionInfo saved as JSON through DataMgr. Type 1 rows are
 * tasks and type 2 rows are achievements. Saved progress is keyed by a NormalKeysEnum prefix plus
 * the row's Des text. LoadData must run before any query, since every lookup reads the static
 * missionObj. Each progress call loads the saved info, adds the amount, recomputes the status
 * against the row's Count, saves, and then broadcasts events.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.EventCenterController;
using MoreMountains.NiceVibrations;
[Serializable]
public class Mission
{
    public int ID;//自增ID
    public string Des;//描述
    public int Type;//1任务 2成就
    public int TargetType;
    public int PreSwitch;//前置ID 
    public string PreMission;//前置任务描述
    public int Count;//需求次数
    public string[] Award;//对应里程碑等级RMB第1序列哥为成长，第2、3列暂为0

    public static MissionObj missionObj;

    /// <summary>
    /// Loads only while the table is still null, so later calls keep the first table.
    /// </summary>
    public static  void LoadData()
    {
        if(missionObj == null)
        {
            missionObj = JsonUtility.FromJson<MissionObj>(FileManager.LoadJsonCfg("Mission"));

        }
    }

    /// <summary>
    /// 获得单个类型的任务组
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static List<Mission> GetTaskData(int type)
    {
        // Requires LoadData to have run first, otherwise missionObj is null and this throws.
        return missionObj.mission.Where(a => a.Type == type).ToList();
    }

    /// <summary>
    /// 获得单个类型的成就组
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static List<Mission> GetAchieveData(int type)
    {
        return missionObj.mission.Where(a => a.Type == type).ToList();
    }

    /// <summary>
    /// 获得同类型的成就数据
    /// </summary>
    /// <param name="targetType"></param>
    /// <returns></returns>
    public static List<Mission> GetSameTypeAchData(int targetType)
    {
        // The Type filter is fixed at 2, so only achievement rows that share the given TargetType
        // are returned.
        return missionObj.mission.Where(a => a.Type == 2).Where(a => a.TargetType == targetType).ToList();
    }

    /// <summary>
    /// 新建一次任务（不动其他成就数据）
    /// </summary>
    public static void ReAllTask()
    {
        //先找到所有type为1的任务并且一个个重置
        var missListTask = GetTaskData(1);
        // Every task's saved progress is overwritten with count zero and status None. Achievements
        // are saved under the AchInfo prefix, so they are untouched.
        for (int i = 0; i < missListTask.Count; i++)
        {
            MissionInfo mInfoTask = new MissionInfo()
            {
                ID = missListTask[i].ID,
                M_Count = 0,
                MissionStatu = MissionStatuEnum.None,
            };
            DataMgr.SaveMission(NormalKeysEnum.TaskInfo.ToString() + missListTask[i].Des, JsonUtility.ToJson(mInfoTask));
        }
    }

    /// <summary>
    /// 任务计算
    /// </summary>
    public static void TaskTimesChange(MissionTypeEnum missionType, int amount)
    {
        // SingleOrDefault allows at most one task per TargetType and throws if there are more.
        // With no match, selectMission is null and the next line throws.
        var selectMission = GetTaskData(1).Where(a => a.TargetType == (int)missionType).SingleOrDefault();
        string missInfo = DataMgr.GetMission(NormalKeysEnum.TaskInfo.ToString() + selectMission.Des);
        MissionInfo selectMInfo = null;
        // An empty string from DataMgr means nothing has been saved yet, so progress starts at
        // zero with status CantGet.
        if (missInfo == "")
        {
            selectMInfo = new MissionInfo()
            {
                ID = selectMission.ID,
                M_Count = 0,
                MissionStatu = MissionStatuEnum.CantGet
            };
        }
        else
        {
            selectMInfo = JsonUtility.FromJson<MissionInfo>(missInfo);
        }

        selectMInfo.M_Count += amount;
        // Status only moves forward, from CantGet or None to CanGet. A claimed or claimable status
        // stays as it is. Example: Count 5, saved count 3, amount 2 gives 5, so CantGet becomes
        // CanGet.
        if (selectMInfo.M_Count >= selectMission.Count)
        {
            if (selectMInfo.MissionStatu == MissionStatuEnum.CantGet || selectMInfo.MissionStatu == MissionStatuEnum.None)
            {
                selectMInfo.MissionStatu = MissionStatuEnum.CanGet;
            }
        }
        missInfo = JsonUtility.ToJson(selectMInfo);
        DataMgr.SaveMission(NormalKeysEnum.TaskInfo.ToString() + selectMission.Des, missInfo);

        // Both events fire after the save, and the first one carries the updated info.
        MEventCenter.Broadcast(MEventType.OnTaskTimesChange, selectMInfo);
        MEventCenter.Broadcast(MEventType.OnCheckHaveNewTip);

    }

    /// <summary>
    /// 成就计算
    /// </summary>
    public static void AchTimesChange(MissionTypeEnum missionType, int amount)
    {
        // Every achievement row with this TargetType advances by the same amount, each under its
        // own saved key.
        var selectMissionList = GetAchieveData(2).Where(a => a.TargetType == (int)missionType).ToList();
        for (int i = 0; i < selectMissionList.Count; i++)
        {
            string missInfo = DataMgr.GetMission(NormalKeysEnum.AchInfo.ToString() + selectMissionList[i].Des);
            var selectMInfo = new MissionInfo();
            // An achievement with nothing saved starts at Onlock with count zero before the amount
            // is added.
            if (missInfo == "")
            {
                //初始化解锁
                selectMInfo = new MissionInfo()
                {
                    ID = selectMissionList[i].ID,
                    M_Count = 0,
                    MissionStatu = MissionStatuEnum.Onlock
                };
            }
            else
            {
                selectMInfo = JsonUtility.FromJson<MissionInfo>(missInfo);
            }
            selectMInfo.M_Count += amount;
            // Unless the achievement is already claimed, the status is recomputed on every call,
            // so it can fall back. Example: Count 10, saved count 12 with CanGet, amount -5 gives
            // 7, and the status becomes Onlock.
            if (selectMInfo.MissionStatu != MissionStatuEnum.AlreadyGet)
            {
                if (selectMInfo.M_Count >= selectMissionList[i].Count)
                {
                    selectMInfo.MissionStatu = MissionStatuEnum.CanGet;
                }
                else
                {
                    selectMInfo.MissionStatu = MissionStatuEnum.Onlock;
                }
            }
            missInfo = JsonUtility.ToJson(selectMInfo);
            DataMgr.SaveMission(NormalKeysEnum.AchInfo.ToString() + selectMissionList[i].Des, missInfo);

            // These events fire once per matched row, inside the loop.
            MEventCenter.Broadcast(MEventType.OnAchTimesChange, selectMInfo);
            MEventCenter.Broadcast(MEventType.OnCheckHaveNewTip);
        }
    }
}

/// <summary>
/// Per-player progress record written with JsonUtility; its ID matches a Mission row's ID.
/// </summary>
public class MissionInfo
{
    public int ID;
    public int M_Count;
    public MissionStatuEnum MissionStatu;
}
