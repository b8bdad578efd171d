/*
 * Shapes the fallback time reply for JsonUtility; ServerTime reads only data.t.
 */
using UnityEngine;

[System.Serializable]
public class TaoBaoTime
{
    public string api;
    public string v;
    public string ret;
    public TaoBaoTimeData data;
}

[System.Serializable]
public class TaoBaoTimeData
{
    public string t;
}
