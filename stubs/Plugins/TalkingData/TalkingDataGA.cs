// Stand-in for the TalkingData game analytics SDK's TalkingDataGA: start, custom events and the
// device id. Every call is printed with its arguments ("[analytics] ...").
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class TalkingDataGA
{
    private static string deviceId;

    public static void OnStart(string appId, string channelId)
    {
        TDGAFormat.Print("TalkingDataGA.OnStart", appId, channelId);
    }

    public static void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
        TDGAFormat.Print("TalkingDataGA.OnEvent", actionId, parameters);
    }

    /// <summary>
    /// The SDK's id of this device: made once and kept beside the save files, so it lasts until
    /// the app's data is cleared.
    /// </summary>
    public static string GetDeviceId()
    {
        if (string.IsNullOrEmpty(deviceId))
        {
            string file = Path.Combine(Application.persistentDataPath, "TalkingDataDeviceId.txt");
            try
            {
                if (File.Exists(file))
                {
                    deviceId = File.ReadAllText(file).Trim();
                }
                if (string.IsNullOrEmpty(deviceId))
                {
                    deviceId = Guid.NewGuid().ToString("N");
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    File.WriteAllText(file, deviceId);
                }
            }
            catch (IOException)
            {
                // Storage not writable: the id still holds for this run.
                deviceId = deviceId ?? Guid.NewGuid().ToString("N");
            }
        }
        TDGAFormat.Print("TalkingDataGA.GetDeviceId");
        return deviceId;
    }
}
