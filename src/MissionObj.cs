/*
 * Wrapper whose mission list JsonUtility fills from a JSON object.
 */
using System.Collections.Generic;

[System.Serializable]
public class MissionObj
{
    public List<Mission> mission;
}
