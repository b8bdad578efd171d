/*
 * Fetches the current time as Unix seconds from a web endpoint, with a second endpoint as
 * fallback. After that it keeps time locally as the received value plus the real seconds elapsed
 * since it arrived. A successful fetch sets getTimeIsSucc, starts a repeating save of the time
 * under LastOnlineTime, and broadcasts OnGetServerTimeSucc and OnIsReTask. OnIsReTask runs ReTask,
 * which resets missions when the date has changed since the last save. Time spent in the
 * background is also measured, and the first scene is reloaded after a long absence.
 */
using Assets.Scripts.EventCenterController;
using Assets.Scripts.GameTools;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

/// <summary>
/// 时间类  （National Time and Frequency Standard）
/// </summary>
public class ServerTime : MonoBehaviour
{
    public static ServerTime instance;

    /// <summary>
    /// Stays false until one of the time requests returns a time without an HTTP or network error.
    /// </summary>
    [HideInInspector]
    public bool getTimeIsSucc; // 获取线上时间是否成功

    double startServerTime; //启始的服务器时间
    float startRealTime; // Time.realtimeSinceStartup when startServerTime arrived
    /// <summary>
    /// Parsed by hko_gov_hk; serverUrl2 is tried only when this request fails or returns no number.
    /// </summary>
    const string serverUrl1 = "https://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=2";
    const string serverUrl2 = "https://api.m.taobao.com/rest/api3.do?api=mtop.common.getTimestamp";

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this);
        // This listener is removed in OnDestroy; ReTask runs whenever OnIsReTask is broadcast, as
        // it is after a successful fetch.
        MEventCenter.AddListener(MEventType.OnIsReTask, ReTask);
        
    }
    void Start()
    {
        GetServerTime();
    }
    //获取服务器时间
    private void GetServerTime()
    {
        // Tries the first server; an error or an answer without a time falls back to the second
        // with no further retry.
        StartCoroutine(Request(1));
    }

    //请求服务器时间
    IEnumerator Request(int index)
    {
        string url;
        if (index == 1)
        {
            url = serverUrl1;
        }
        else
        {
            url = serverUrl2;
        }

        UnityWebRequest request = UnityWebRequest.Get(url);
        yield return request.SendWebRequest();
        //HKO
        if (request.isHttpError || request.isNetworkError)
        {
            Debug.Log(request.error);
            request.Dispose();
            if (index == 1)
                StartCoroutine(Request(2));
        }
           
        else
        {
            string t;
            string str = request.downloadHandler.text;
            request.Dispose();
            // The parser is chosen by URL, so it always matches the request that was sent.
            if (url.Equals(serverUrl1))
            {
                t = hko_gov_hk(str);
            }
            else
            {
                t = taobao_com(str);
            }

            long seconds;
            // An empty or non-numeric result from the parser counts as a failure, and only the
            // first server falls back to the second.
            if (!long.TryParse(t, out seconds))
            {
                if (index == 1)
                    StartCoroutine(Request(2));
                yield break;
            }
            getTimeIsSucc = true;
            startServerTime = seconds;//转int，然后再转为datetime，存储到startServerTime，string存储的话如果有小数点精度会丢失
            startRealTime = Time.realtimeSinceStartup;
            SaveOnlineTime();
            MEventCenter.Broadcast(MEventType.OnGetServerTimeSucc);
            MEventCenter.Broadcast(MEventType.OnIsReTask);
        }
           
    }
    /// <summary>
    /// 指定时间和系统时间是不是同一天
    /// </summary>
    /// <param name="_compareTime"></param>
    /// <param name="_nowDataTime"></param>
    /// <returns></returns>
    public bool CheckIsSameDay(double _compareTime, double _nowDataTime = 0)
    {
        // A zero second argument means now, by server time; without server time, the answer is
        // false.
        if(_nowDataTime.Equals(0))
        {
            if (getTimeIsSucc)
                _nowDataTime = GetDateTime();
            else
                return false;
        }
        System.DateTime compareDateTime = ConvertToDateTime(_compareTime);
        System.DateTime nowDateTime = ConvertToDateTime(_nowDataTime);
        // Both times are compared as local calendar dates, so two times a few minutes apart across
        // local midnight count as different days.
        string cTime = compareDateTime.ToString("yyyy-MM-dd");
        string nTime = nowDateTime.ToString("yyyy-MM-dd");

        if (cTime.Equals(nTime))
            return true;
        else return false;
    }
    public void ReTask()
    {
        System.DateTime sysTime = ConvertToDateTime(GetDateTime());
        // Defaults to today, so when no date is saved the first call does not reset missions; the
        // date is then saved for the next comparison.
        string pretime = DataMgr.GetString(NormalKeysEnum.PreTime.ToString(), sysTime.ToString("yyyy-MM-dd"));
        Debug.Log("当前服务器的时间"+sysTime.ToString("yyyy-MM-dd") + "          最后时间"+pretime);
        if (sysTime.ToString("yyyy-MM-dd") != pretime)
        {
            Mission.ReAllTask();
        }
        DataMgr.SaveString(NormalKeysEnum.PreTime.ToString(), sysTime.ToString("yyyy-MM-dd"));
    }
    /// <summary>
    /// 获取服务器启动到现在的时间(int)
    /// </summary>
    /// <returns></returns>
    public double GetDateTime()
    {
        // Returns 0 until server time arrives; the current time is server start plus the real
        // seconds since it arrived, time in the background included.
        if (!getTimeIsSucc)
        {
            return 0;
        }
        // Convert.ToInt64 rounds the elapsed float to the nearest whole second, so 12.6 gives 13.
        return startServerTime + System.Convert.ToInt64(Time.realtimeSinceStartup - startRealTime);
    }
    /// <summary>
    /// 将标准时间转为datetime类型
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public System.DateTime ConvertToDateTime(double time)
    {
        System.DateTime startTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
        // The DateTime built here has unspecified kind, which ToLocalTime treats as UTC before
        // shifting it to the device's time zone.
        startTime = startTime.AddSeconds(time).ToLocalTime();
        return startTime;
    }
    /// <summary>
    /// 转换 Datetime 为时间戳
    /// </summary>
    /// <param name="dateTime"></param>
    /// <returns></returns>
    public double ConvertToDouble(System.DateTime dateTime=default)
    {
        if(dateTime==default)
        {
            dateTime = System.DateTime.Now;
        }
        // The epoch is taken in local time, so its difference from a local dateTime is Unix
        // seconds, rounded to a whole number.
        System.DateTime localDateTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        return System.Convert.ToInt64((dateTime - localDateTime).TotalSeconds);
    }

    private string hko_gov_hk(string str)
    {
        string s="";
        try
        {
            // Takes the ten characters after the first '='; a reply without '=', or one too short,
            // throws, is logged, and leaves an empty string.
            s = str.Split('=')[1].Substring(0, 10);
        }
        catch (System.Exception e)
        {

            UnityEngine.Debug.Log(e);

        }

        return s;
    }

    private string taobao_com(string str)
    {
        TaoBaoTime taoBaoTime = null;

        try
        {
            taoBaoTime = JsonUtility.FromJson<TaoBaoTime>(str);
        }
        catch (System.Exception e)
        {

            UnityEngine.Debug.Log(e);
            return "";

        }
        string t = "";
        if (taoBaoTime != null)
        {
            // The first ten characters of data.t are used as the seconds value.
            t = taoBaoTime.data.t.Substring(0, 10);
        }
        return t;
    }

    private void SaveOnlineTime()
    {
        TimeDelay timeDelay = gameObject.AddComponent<TimeDelay>();
        timeDelay.DelayTimer = 5;
        timeDelay.OnTimeDelayEnd = OnlineTimeSave;
        timeDelay.StartDelayFun();
    }

    void OnlineTimeSave()
    {
        string str = GetDateTime().ToString();
        DataMgr.SaveString(NormalKeysEnum.LastOnlineTime.ToString("G"), str);
        // Re-arms the delay by adding another TimeDelay, so the save repeats.
        SaveOnlineTime();
    }
    System.Diagnostics.Stopwatch backgroundStopwatch = new System.Diagnostics.Stopwatch();
    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            Debug.Log("离开应用，开始计时");
            backgroundStopwatch.Reset();
            backgroundStopwatch.Start();
        }
        else
        {
            Debug.Log("回到应用，停止计时");
            backgroundStopwatch.Stop();
            backgroundSeconds = backgroundStopwatch.Elapsed.TotalSeconds;
            Debug.LogFormat("已离开应用{0}秒", backgroundSeconds);
            // After 180 or more seconds in the background, the first scene reloads and this object
            // is destroyed. Destroy takes effect later, so OnBackApp is still broadcast below.
            if (backgroundSeconds >= 180)
            {
                SceneManager.LoadScene(0);
                Destroy(gameObject);
            }
            MEventCenter.Broadcast(MEventType.OnBackApp, backgroundSeconds);
        }
    }

    /// <summary>
    /// Length of the last stay in the background, in seconds, measured by backgroundStopwatch and
    /// sent with OnBackApp.
    /// </summary>
    private double backgroundSeconds;
    private void OnDestroy()
    {
        //移除监听
        MEventCenter.RemoveListener(MEventType.OnIsReTask, ReTask);
    }
}
