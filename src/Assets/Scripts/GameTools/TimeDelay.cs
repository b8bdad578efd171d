/*
 * Runs a one-shot delay on the object it is attached to. StartDelayFun fires OnTimeDelayStart,
 * then a coroutine waits DelayTimer seconds of unscaled real time, fires OnTimeDelayEnd and
 * removes this component.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
namespace Assets.Scripts.GameTools
{
    /// <summary>
    /// 依附于任意控件
    /// </summary>
    public class TimeDelay : MonoBehaviour
    {
        public float DelayTimer;
        public Action OnTimeDelayStart;
        public Action OnTimeDelayEnd;
        public void StartDelayFun()
        {
            if (OnTimeDelayStart != null)
            {
                OnTimeDelayStart();
            }
            // The coroutine is started by its string name so that StopDelay can stop it by the
            // same name.
            StartCoroutine("TimeDelayFun");
        }
        public void StopDelay()
        {
            StopCoroutine("TimeDelayFun");
        }
        IEnumerator TimeDelayFun()
        {
            yield return new WaitForSecondsRealtime(DelayTimer);
            if (OnTimeDelayEnd != null)
            {
                OnTimeDelayEnd();
            }
            if (this != null)
            {
                Destroy(this);
            }
        }
    }
}
