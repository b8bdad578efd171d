using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
/// <summary>
/// 通用工具
/// </summary>
public class CommonTools
{
    /// <summary>
    /// 时间格式化
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static string timeformat(int time)
    {
        // Hours are dropped: 3725 seconds gives "02:05", not "1:02:05".
        int seconds = time % 60;
        time /= 60;
        int minutes = time % 60;

        return string.Format("{0}:{1}", unitFormat(minutes), unitFormat(seconds));
    }

    /// <summary>
    /// 时间格式化
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static string unitFormat(int i)
    {
        string retStr = null;
        // Pads single digits to two characters; negatives and values of 10 or more are left as
        // they are.
        if (i >= 0 && i < 10)
            retStr = "0" + i.ToString();
        else
            retStr = "" + i;

        return retStr;
    }
    /// <summary>
    /// 根据权重随机获得概率
    /// </summary>
    /// <param name="weight"></param>
    /// <returns></returns>
    public static int RandomByWeight(List<int> weight)
    {
        int r = rand(weight.Sum());//概率值的总和

        int temp = 0;
        for (int i = 0; i < weight.Count; i++)
        {
            temp += weight[i];
            if (r <= temp)
            {
                return i;
            }
        }

        // Reached only when the weights sum to zero or less.
        return -1; //找不到进行的概率

    }
    /// <summary>
    /// 获取随机数
    /// </summary>
    /// <param name="n"></param>
    /// <returns></returns>
    public static int rand(int n)
    {
        // Returns an integer from 1 to n inclusive, since the int overload of Random.Range
        // excludes the upper bound.
        return UnityEngine.Random.Range(1, n + 1);
    }

    /// <summary>
    /// 打乱List
    /// </summary>
    /// <param name="ListT"></param>
    /// <returns></returns>
    public static List<T> RandomSortList<T>(List<T> ListT)
    {
        System.Random random = new System.Random();
        List<T> newList = new List<T>();
        foreach (T item in ListT)
        {
            // Inserting each item at a random position in the growing list gives a shuffled copy;
            // the input list is left unchanged.
            newList.Insert(random.Next(newList.Count + 1), item);
        }
        return newList;
    }
}
