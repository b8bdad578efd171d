/*
 * Holds the sign-in reward table loaded from the "sign" JSON config, one row per cumulative day,
 * item and amount. SignInfo holds the player's sign-in fields.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.EventCenterController;
using UnityEngine.SceneManagement;

[Serializable]
public class SignObj
{
    public List<Sign> sign;
}

[Serializable]
public class Sign
{
    public int ID;
    public int Days;//累计天数
    public int ItemId;//物品Id
    public int Amount;//数量


    private static SignObj signObj;

    public static SignObj GetSignList()
    {
        return signObj;
    }

    public static void LoadData()
    {
        // Replaces the table on every call; GetSignList returns null until this has run.
        signObj = JsonUtility.FromJson<SignObj>(FileManager.LoadJsonCfg("sign"));
    }
}

public class SignInfo
{
    public string timeSpan;
    public int signCount;
    public int signTotalCount;
}
