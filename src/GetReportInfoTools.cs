/*
 * Supplies report values: a device ID, falling back to a random GUID, and the stored Jewel count
 * bucketed into a range label.
 */
using System.Collections.Generic;
using System;
public class GetReportInfoTools
{
    public static string GetDeviceID()
    {
        string deviceId = TalkingDataGA.GetDeviceId();
        if (string.IsNullOrEmpty(deviceId))
        {
            // A new GUID is made on each call, so repeated calls can return different IDs when the
            // SDK gives none.
            deviceId = Guid.NewGuid().ToString();
        }
        return deviceId;
    }

    public static Dictionary<string, object> GetVirtualCurrInter()
    {
        Dictionary<string, object> children = new Dictionary<string, object>();
        int jewel = DataMgr.GetInt(NormalKeysEnum.Jewel.ToString(), 0);
        string inter = "";
        // For example, 45 jewels maps to 31-80 and a negative count maps to -0.
        if (jewel >= 0 && jewel <= 30){
            inter = "0-30";
        }
        else if (jewel > 30 && jewel <= 80){
            inter = "31-80";
        }
        else if (jewel > 80 && jewel <= 200){
            inter = "81-200";
        }
        else if (jewel > 200 && jewel <= 500){
            inter = "201-500";
        }
        else if (jewel > 500){
            inter = "500+";
        }
        else {
            inter = "-0";
        }
        children.Add("钻石持有数",inter);
        return children;
    }
}
