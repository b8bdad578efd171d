/*
 * Gives the game typed read and write access to the per-mission save through GameDataManager,
 * which stores every value as a string. Savers turn ints, floats and longs into their ToString
 * text and bools into lowercase "true" or "false", and SaveDo marks a flag with "1". Getters read
 * the string back and fall back to the supplied default when it is missing, empty or unparsable.
 * SaveMission and GetMission go to the separate mission store, whose keys carry no mission-index
 * prefix.
 */
using EVVANOR;
using UnityEngine;

/// <summary>
/// 存档管理类
/// </summary>
public class DataMgr : MonoBehaviour
{
    /// <summary>
    /// Set by GameDataManager.GetUserDatas to the same index used for the "M{index}_" key prefix.
    /// </summary>
    public static int MissionIndex = 0;

    public static string ExitSceneName
    {
        // Missing and empty values both read back as the default, so saving "" can't be told apart
        // from never saving.
        get { return GetString("ExitSceneName", ""); }
        set { SaveString("ExitSceneName", value); }
    }

    public static int BedRoomPosY
    {
        get { return GetInt("BedRoomPosY", 0); }
        set { SaveInt("BedRoomPosY", value); }
    }

    public static int CorridorPosY
    {
        get { return GetInt("CorridorPosY", 0); }
        set { SaveInt("CorridorPosY", value); }
    }

    #region 关卡数据

    /// <summary>
    /// Marks Key as done by storing "1", the only value IsDo treats as true.
    /// </summary>
    public static void SaveDo(string Key)
    {
        SaveDo(Key, "1");
    }

    public static void SaveDo(string Key, string Value)
    {
        GameDataManager.SaveData(Key, Value);
    }

    public static void SaveInt(string Key, int Value)
    {
        GameDataManager.SaveData(Key, Value.ToString());
    }

    public static void SaveString(string Key, string Value)
    {
        GameDataManager.SaveData(Key, Value);
    }

    /// <summary>
    /// Lowercased so GetBool, which compares with "true", reads it back; the setting store instead
    /// keeps bool.ToString's capitalised "True" or "False".
    /// </summary>
    public static void SaveBool(string Key, bool Value)
    {
        string Val = Value.ToString();
        Val = Val.ToLower();
        GameDataManager.SaveData(Key, Val);
    }

    public static void SaveFloat(string Key, float Value)
    {
        GameDataManager.SaveData(Key, Value.ToString());
    }

    public static void SaveLong(string Key, long Value)
    {
        GameDataManager.SaveData(Key, Value.ToString());
    }

    public static void SaveMission(string Key, string Value)
    {
        GameDataManager.SaveMissionData(Key, Value);
    }

    /// <summary>
    /// Any stored text other than "1", including "true", reads as false.
    /// </summary>
    public static bool IsDo(string Key)
    {
        string temp = GameDataManager.GetData(Key);
        bool result = false;
        if (!string.IsNullOrEmpty(temp))
        {
            result = temp == "1";
        }

        return result;
    }


    /// <summary>
    /// Same as IsDo, so a key saved with any value other than "1" reports as absent.
    /// </summary>
    public static bool HaveKey(string Key)
    {
        return IsDo(Key);
    }

    public static int GetInt(string Key, int defaultValue = 0)
    {
        string temp = GameDataManager.GetData(Key);
        int result = defaultValue;
        if (!string.IsNullOrEmpty(temp))
        {
            // TryParse writes 0 into result on failure, so the default must be restored, e.g.
            // stored "abc" with default 5 returns 5, not 0.
            if (!int.TryParse(temp, out result))
            {
                result = defaultValue;
            }
        }

        return result;
    }

    public static string GetString(string Key, string DefaultValue = "")
    {
        string temp = GameDataManager.GetData(Key);
        string result = DefaultValue;
        if (!string.IsNullOrEmpty(temp))
        {
            result = temp;
        }

        return result;
    }

    public static float GetFloat(string Key, float defaultValue = 0)
    {
        string temp = GameDataManager.GetData(Key);
        float result = defaultValue;
        if (!string.IsNullOrEmpty(temp))
        {
            // SaveFloat's ToString and this TryParse both use the current culture's number format.
            if (!float.TryParse(temp, out result))
            {
                result = defaultValue;
            }
        }

        return result;
    }

    public static bool GetBool(string Key, bool defaultValue = false)
    {
        string temp = GameDataManager.GetData(Key);
        bool result = defaultValue;
        if (!string.IsNullOrEmpty(temp))
        {
            // Only the exact text "true" counts; "True" or "1" read as false rather than the
            // default, because the value is non-empty.
            if (temp == "true")
            {
                result = true;
            }
            else
            {
                result = false;
            }
        }

        return result;
    }

    public static string GetMission(string Key, string defaultValue = "")
    {
        string temp = GameDataManager.GetMissionData(Key);
        string result = defaultValue;
        if (!string.IsNullOrEmpty(temp))
        {
            result = temp;
        }

        return result;
    }

    #endregion
}
