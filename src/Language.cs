/*
 * Holds the text table and returns text by ID. LoadData parses the "Language" JSON config only
 * while languagesObj is unset, so later calls keep the first table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class Languages
{
    public List<Language> language;
}

[System.Serializable]
public class Language
{
    private static Languages languagesObj;
    public int ID;
    public string CN;


    public static void LoadData()
    {
        if (languagesObj == null)
        {
            languagesObj = JsonUtility.FromJson<Languages>(FileManager.LoadJsonCfg("Language"));
        }
    }

    /// <summary>
    /// 通过ID获取一条语言文本数据
    /// </summary>
    /// <param name="_id"></param>
    public static Language GetLanguageById(int _id)
    {
        // Logs an error and returns null when the ID is missing, so a caller must check the result
        // before reading CN.
        Language language = languagesObj.language.SingleOrDefault(a => a.ID == _id);
        if (language == null)
        {
            Debug.LogErrorFormat("未查找到Id为{0}到语言文本内容，请检查配置文本", _id);
        }
        return language;
    }

    /// <summary>
    /// 通过ID获取一条文本
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public static string GetLanguageStrById(int _id)
    {
        Language language = languagesObj.language.SingleOrDefault(a => a.ID == _id);
        if (language == null)
        {
            Debug.LogErrorFormat("未查找到Id为{0}到语言文本内容，请检查配置文本", _id);
            // A missing ID returns an empty string rather than null, so this method never returns
            // null.
            return string.Empty;
        }
        return language.CN;
    }

}
