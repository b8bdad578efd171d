/*
 * Runs coroutines and delayed callbacks on one DontDestroyOnLoad host object. The static
 * constructor creates that object the first time the class is used. Named coroutines are tracked
 * in m_Coroutines, so starting one under a name already in use stops the older one first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class DelayCallAction : MonoBehaviour
{
    private Dictionary<string, Coroutine> m_Coroutines = new Dictionary<string, Coroutine>();

    public static DelayCallAction Instance;
    static DelayCallAction()
    {
        try
        {
            GameObject go = new GameObject("DelayCallAction");
            Instance = go.AddComponent<DelayCallAction>();
            DontDestroyOnLoad(go);
        }
        catch (UnityException)
        {
            Debug.LogWarning(
                "It looks like you have the DelayCallAction on a GameObject in your scene. " +
                "Please remove the script from your scene.");
        }
    }

    public void AddCoroutine(string name, IEnumerator action)
    {
        RemoveCoroutine(name);
        Coroutine co = StartCoroutine(action);
        m_Coroutines.Add(name, co);
    }

    public void RemoveCoroutine(string name)
    {
        Coroutine value;
        if (m_Coroutines.TryGetValue(name, out value))
        {
            StopCoroutine(value);
            m_Coroutines.Remove(name);
        }
    }

    public void DelayStart(int Frame, Action Action)
    {
        StartCoroutine(Delay(Frame, Action));
    }

    public void DelayStart(float Time, Action Action)
    {
        StartCoroutine(Delay(Time, Action));
    }

    /// <summary>
    /// A Frame of zero or less runs Action inside the StartCoroutine call itself, before DelayStart
    /// returns.
    /// </summary>
    IEnumerator Delay(int Frame, Action Action)
    {
        // Yielding an int waits one frame whatever its value, so one frame is waited per count.
        for (int i = 0; i < Frame; i++)
            yield return null;
        Action();
    }

    IEnumerator Delay(float Time, Action Action)
    {
        yield return new WaitForSeconds(Time);
        Action();
    }
    /// <summary>
    /// Behaves the same as the float overload of DelayStart.
    /// </summary>
    public void DelayAction(float Time, Action Action)
    {
        DelayStart(Time, Action);
    }

}
