/*
 * Tracks named startup steps and their status. Each Loader adds itself to the static loaders list
 * when constructed, so IsAllLoaderSuccess covers every instance created. Start sets the status and
 * runs OnStart, and the step then calls Success or Fail. Either one stops the timer, logs the time
 * taken, and runs the instance callback, the shared static callback and OnFinish, in that order.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using Debug = UnityEngine.Debug;

/// <summary>
/// 一个loader经历:StartLoad>LoadSuccess/LoadFail>LoadFinish
/// </summary>

public class Loader
{
    public enum LoaderStatus
    {
        Creat,
        Start,
        Success,
        Fail,
    }

    public LoaderStatus Status;

    public string Name { get; set; }
    public System.Action<Loader> OnStart;
    public System.Action<Loader> OnSuccess;
    public System.Action<Loader> OnFail;
    public System.Action<Loader> OnFinish;

    /// <summary>
    /// The list is never cleared, so a Loader that is created but never succeeds keeps
    /// IsAllLoaderSuccess false.
    /// </summary>
    public static List<Loader> loaders = new List<Loader>();

    public static bool IsAllLoaderSuccess
    {
        get
        {
            // This is true for an empty list, because All returns true when there are no items.
            return loaders.All(a => a.Status == LoaderStatus.Success);
        }
    }

    public static System.Action<Loader> OnAnySuccess;
    public static System.Action<Loader> OnAnyFail;

    public Loader()
    {
        loaders.Add(this);
        Status = LoaderStatus.Creat;
    }

    /// <summary>
    /// Each instance times its own run, from Start to Success or Fail.
    /// </summary>
    Stopwatch stopwatch = new Stopwatch();

    public void Start()
    {
        stopwatch.Start();
        Status = LoaderStatus.Start;
        if (OnStart != null)
        {
            OnStart(this);
        }
    }

    public void Success()
    {
        Status = LoaderStatus.Success;
        stopwatch.Stop();
        Debug.LogFormat("加载器成功:{0},耗时{1}", Name, stopwatch.Elapsed.TotalMilliseconds);
        if (OnSuccess != null)
        {
            OnSuccess(this);
        }
        if (OnAnySuccess != null)
        {
            OnAnySuccess(this);
        }
        if (OnFinish != null)
        {
            OnFinish(this);
        }
    }
    public void Fail()
    {
        Status = LoaderStatus.Fail;
        stopwatch.Stop();
        Debug.LogFormat("加载器失败:{0},耗时{1}", Name, stopwatch.Elapsed.TotalMilliseconds);
        if (OnFail != null)
        {
            OnFail(this);
        }
        if (OnAnyFail != null)
        {
            OnAnyFail(this);
        }
        if (OnFinish != null)
        {
            OnFinish(this);
        }
    }
    /// <summary>
    /// Runs OnFinish alone, without changing Status or the timer.
    /// </summary>
    public void Finish()
    {
        if (OnFinish != null)
        {
            OnFinish(this);
        }
    }
}
