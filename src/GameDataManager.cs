/*
 * Keeps three string-to-string stores in static dictionaries, each mirrored through
 * EVVANOR.FileManager as JSON via SerializationDictionary: settings under "Setting", per-mission
 * user data under "1_UserData", and mission data under "Mission". Init loads the settings and
 * then, through GetUserDatas, the other two stores; most accessors call Init lazily, and each
 * successful save rewrites the whole store. A store whose text fails to parse is logged and
 * replaced in memory by an empty dictionary. User-data keys get an "M{index}_" prefix, so several
 * mission indexes share one file.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 数据管理器
/// </summary>
public class GameDataManager
{
    private static GameDataManager m_Instance;
    public static GameDataManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new GameDataManager();
            }
            return m_Instance;
        }
    }
    public static Dictionary<string, string> m_SettingDic { get; private set; }         //设置存档
    public static Dictionary<string, string> m_UserDataDic { get; private set; }    //关卡存档
    public static Dictionary<string, string> m_MissionDic { get; private set; }         //任务存档
    public static MissionInfo MissionData;
    private static string m_UserDataFileName;
    private static string m_MissionFileName;
    private static string m_BagFileName;
    /// <summary>
    /// Starts at 0, but Init goes through GetUserDatas, which sets it to 1 unless it is later
    /// called with another index.
    /// </summary>
    private static int m_MissionIndex = 0;
    /// <summary>
    /// Guards Init so the stores are read once per run; ClearMissionDatas reloads the user and
    /// mission stores without touching this flag.
    /// </summary>
    private static bool m_IsInit;

    /// <summary>
    /// 初始化,必须先调用
    /// </summary>
    public static void Init()
    {
        if (!m_IsInit)
        {
            InitConfigData();
            m_IsInit = true;
        }
    }
    //初始化配置数据
    private static void InitConfigData()
    {
        // Stays null when reading or parsing throws, which the null check below turns into an
        // empty settings store.
        SerializationDictionary<string, string> data = null;

        try
        {
            data = JsonUtility.FromJson<SerializationDictionary<string, string>>(
                EVVANOR.FileManager.ReadFile("Setting")
            );
        }
        catch (System.Exception e)
        {
            Debug.LogError("设置存档损坏！" + e.ToString());
        }

        if (data == null)
        {
            m_SettingDic = new Dictionary<string, string>();
        }
        else
        {
            m_SettingDic = data.ToDictionary();
        }

        // Loads the user and mission stores with the default index 1 right after the settings.
        GetUserDatas();
    }

    public static void GetUserDatas(int MissionIndex = 1)
    {
        m_MissionIndex = MissionIndex;
        DataMgr.MissionIndex = MissionIndex;
        // The file name is "1_UserData" whatever MissionIndex is; indexes are kept apart only by
        // the "M{index}_" key prefix in SaveData and GetData.
        m_UserDataFileName = 1 + "_UserData";
        m_MissionFileName = "Mission";
        
        // Both loaders return early when their dictionary is already loaded, so changing the index
        // here reuses the loaded data instead of rereading it.
        InitUserData();
        InitMissionData();
    }

    /// <summary>
    /// Deletes the user-data and mission files and reloads both stores empty.
    /// </summary>
    public static void ClearMissionDatas(int MissionIndex = 1)
    {
        // Init runs first so both file names are set before the deletes below.
        Init();
        EVVANOR.FileManager.DeleteFile(m_UserDataFileName);
        EVVANOR.FileManager.DeleteFile(m_MissionFileName);
        // Nulling the dictionaries defeats the early returns in InitUserData and InitMissionData,
        // forcing GetUserDatas to read them again.
        m_UserDataDic = null;
        m_MissionDic = null;
        GetUserDatas(MissionIndex);
    }

    public static string GetSettingData(string Key, string defaultValue = "")
    {
        if (!m_IsInit)
        {
            Init();
        }
        string value;
        if (m_SettingDic.TryGetValue(Key, out value))
        {
            return value;
        }
        else
        {
            return defaultValue;
        }
    }

    /// <summary>
    /// Does not call Init first; the stored text is bool.ToString's "True" or "False".
    /// </summary>
    public static bool GetSettingData(string Key, bool defaultValue = false)
    {
        string value;
        if (m_SettingDic.TryGetValue(Key, out value))
        {
            return value == "True";
        }
        else
        {
            return defaultValue;
        }
    }

    public static void SaveSetting(string Key, string Value)
    {
        if (!m_IsInit)
        {
            Init();
        }

        if (m_SettingDic.ContainsKey(Key))
        {
            m_SettingDic[Key] = Value;
        }
        else
        {
            m_SettingDic.Add(Key, Value);
        }

        // The wrapper holds m_SettingDic itself, and its OnBeforeSerialize copies the keys and
        // values out for ToJson.
        SerializationDictionary<string, string> data = new SerializationDictionary<string, string>(m_SettingDic);
        string jsonStr = JsonUtility.ToJson(data);
        EVVANOR.FileManager.WriteFile("Setting", jsonStr);
    }

    public static void InitUserData()
    {
        // Already loaded data wins, so a reload needs the dictionary set to null first, as
        // ClearMissionDatas does.
        if (m_UserDataDic != null)
            return;

        SerializationDictionary<string, string> data = null;

        try
        {
            data = JsonUtility.FromJson<SerializationDictionary<string, string>>(
                EVVANOR.FileManager.ReadFile(m_UserDataFileName)
            );

        }
        catch (System.Exception e)
        {
            Debug.LogError("关卡存档损坏！" + e.ToString());
        }
        if (data == null)
        {
            m_UserDataDic = new Dictionary<string, string>();
        }
        else
        {
            m_UserDataDic = data.ToDictionary();
        }

    }
    public static void InitMissionData()
    {
        if (m_MissionDic != null)
            return;

        SerializationDictionary<string, string> data = null;

        try
        {
            data = JsonUtility.FromJson<SerializationDictionary<string, string>>(
                EVVANOR.FileManager.ReadFile(m_MissionFileName));

        }
        catch (System.Exception e)
        {
            Debug.LogError("任务存档损坏！" + e.ToString());
        }
        if (data == null)
        {
            m_MissionDic = new Dictionary<string, string>();
        }
        else
        {
            m_MissionDic = data.ToDictionary();
        }
    }

    public static void SaveData(string Key, string Value)
    {
        if (!m_IsInit)
        {
            Init();
        }

        // When the store isn't loaded or has no file name, the value is dropped without being
        // saved.
        if (m_UserDataDic != null && !string.IsNullOrEmpty(m_UserDataFileName))
        {
            // E.g. with index 1, SaveData("Gold", "5") stores the key "M1_Gold".
            var key = "M" + m_MissionIndex + "_" + Key;
            if (m_UserDataDic.ContainsKey(key))
            {
                m_UserDataDic[key] = Value;
            }
            else
            {
                m_UserDataDic.Add(key, Value);
            }

            // The whole dictionary is written on each call, so the cost grows with the number of
            // saved keys.
            SerializationDictionary<string, string> data = new SerializationDictionary<string, string>(m_UserDataDic);
            string jsonStr = JsonUtility.ToJson(data);
            EVVANOR.FileManager.WriteFile(m_UserDataFileName, jsonStr);
        }
    }

    public static string GetData(string Key, string DefaultValue = "")
    {
        if (!m_IsInit)
        {
            Init();
        }
        string value;
        // Uses the same prefix as SaveData, so a value saved under index 1 isn't visible after
        // switching to index 2.
        string key = "M" + m_MissionIndex + "_" + Key;
        if (m_UserDataDic != null && m_UserDataDic.TryGetValue(key, out value))
        {
            return value;
        }
        else
        {
            return DefaultValue;
        }
    }

    public static void SaveMissionData(string Key, string Value)
    {
        if (!m_IsInit)
        {
            Init();
        }

        if (m_MissionDic != null && !string.IsNullOrEmpty(m_MissionFileName))
        {
            // Mission keys are used as given, so they are shared across mission indexes.
            var key = Key;
            if (m_MissionDic.ContainsKey(key))
            {
                m_MissionDic[key] = Value;
            }
            else
            {
                m_MissionDic.Add(key, Value);
            }

            SerializationDictionary<string, string> data = new SerializationDictionary<string, string>(m_MissionDic);
            string jsonStr = JsonUtility.ToJson(data);
            EVVANOR.FileManager.WriteFile(m_MissionFileName, jsonStr);
        }
    }

    public static string GetMissionData(string Key, string DefaultValue = "")
    {
        if (!m_IsInit)
        {
            Init();
        }
        string value;
        var key = Key;
        if (m_MissionDic != null && m_MissionDic.TryGetValue(key, out value))
        {
            return value;
        }
        else
        {
            return DefaultValue;
        }
    }

    #region Setting
    public static int AdCount
    {
        get
        {
            // int.Parse throws if the stored text isn't an integer; a missing key parses the
            // default "0".
            return int.Parse(GetSettingData("AdCount", "0"));
        }
        set
        {
            SaveSetting("AdCount", value.ToString());
        }
    }

    public static int Gold
    {
        get
        {
            return int.Parse(GetSettingData("Gold", "0"));
        }
        set
        {
            SaveSetting("Gold", value.ToString());
        }
    }

    public static bool IsBuyAd
    {
        get
        {
            // SaveSetting stores bool.ToString, so the text is "True" or "False"; any other text
            // reads as false.
            if (GetSettingData("BuyAd", "False") == "True")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        set
        {
            SaveSetting("BuyAd", value.ToString());
        }
    }

    public static bool IsAppraise
    {
        get
        {
            if (GetSettingData("Appraise", "False") == "True")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        set
        {
            SaveSetting("Appraise", value.ToString());
        }
    }

    public static bool IsOpenSound
    {
        get
        {
            // Defaults to "True", so sound is on until it is turned off.
            if (GetSettingData("OpenSound", "True") == "True")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        set
        {
            SaveSetting("OpenSound", value.ToString());
        }
    }

    /// <summary>
    /// 语言类型，值=Language
    /// </summary>
    public static int Language
    {
        get
        {
            // -1 is returned while no language has been saved.
            return int.Parse(GetSettingData("Language", "-1"));
        }
        set
        {
            SaveSetting("Language", value.ToString());
        }
    }

    public static int LastMission
    {
        get
        {
            return int.Parse(GetSettingData("LastMission", "0"));
        }
        set
        {
            SaveSetting("LastMission", value.ToString());
        }
    }

    #endregion

}
