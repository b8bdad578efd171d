using System;

/// <summary>
/// 多个主线文本数据
/// </summary>
[Serializable]
public class ChatData
{
    public ChatDataItem[] chatData;
}

/// <summary>
/// 单个主线文本数据
/// </summary>
[Serializable]
public class ChatDataItem
{
    /// <summary>
    /// Fields are public so JsonUtility fills them from the data file.
    /// </summary>
    public string ID;
    //旁白文本的Id
    public string[] ChatIDS;
    //自定义的结束选项信息
    public string[] OverChoose;
    //自定义的快捷选项信息
    public string[] ChooseGetSetItem;
    //背包获取物品ID
    public string EndGetSetBagItem = "";
}
