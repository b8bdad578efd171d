/*
 * Wraps lists and dictionaries so Unity's JsonUtility, which writes only the serialized fields of
 * an object, can turn them into JSON and back, and defines the array shapes for guide data.
 * SerializationDictionary flattens its dictionary into parallel keys and values lists just before
 * serialization and rebuilds the dictionary from them after deserialization; GameDataManager uses
 * it for each of its save stores.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 可以序列化的List
/// </summary>
/// <typeparam name="T"></typeparam>
[Serializable]
public class SerializationList<T>
{
    [SerializeField] private List<T> target;
    public List<T> ToList() { return target; }

    public SerializationList(List<T> target)
    {
        this.target = target;
    }
}

/// <summary>
/// 可以序列化的字典
/// </summary>
/// <typeparam name="TKey"></typeparam>
/// <typeparam name="TValue"></typeparam>
[Serializable]
public class SerializationDictionary<TKey, TValue> : ISerializationCallbackReceiver
{
    /// <summary>
    /// keys[i] pairs with values[i]; both lists are rebuilt from the dictionary on every
    /// serialization.
    /// </summary>
    [SerializeField] public List<TKey> keys;
    [SerializeField] public List<TValue> values;

    private Dictionary<TKey, TValue> target;
    public Dictionary<TKey, TValue> ToDictionary() { return target; }

    public SerializationDictionary(Dictionary<TKey, TValue> target)
    {
        this.target = target;
    }

    //序列化调用
    public void OnBeforeSerialize()
    {
        // A Dictionary's Keys and Values enumerate in the same order, so index i of each list
        // stays a matching pair.
        keys = new List<TKey>(target.Keys);
        values = new List<TValue>(target.Values);
    }

    //反序列化调用
    public void OnAfterDeserialize()
    {
        // Using the shorter length drops unpaired trailing entries, e.g. 3 keys with 2 values
        // yields 2 entries.
        var count = Math.Min(keys.Count, values.Count);
        target = new Dictionary<TKey, TValue>(count);
        for (var i = 0; i < count; ++i)
        {
            try
            {
                // A duplicate key makes Add throw; the offending key is logged and the exception
                // is rethrown to the caller.
                target.Add(keys[i], values[i]);
            }
            catch (Exception e)
            {
                Debug.Log(e + "----------->: " + keys[i]);
                throw;
            }
        }
    }
}

/// <summary>
/// 多个新手引导数据
/// </summary>
[Serializable]
public class GameDatas
{
    public GameData[] Infos;
}

/// <summary>
/// 单个新手引导数据
/// </summary>
[Serializable]
public class GameData
{
    public string[] Texts;
}
