/*
 * Plays an SDK video for one scene-wide instance and turns its result into the caller's success or
 * failure action. ShowVideo stores both actions in fields, then either pauses the music and starts
 * the video or fails at once with a tip. The callback set in Start reads those fields when the SDK
 * reports back.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 广告管理器
/// </summary>
public class AD_SDK : ASCSDKCallback
{
    public static AD_SDK instance;

    private int ADPoint; //广告位


    Action ADSuccAction;
    Action ADFailedAction;


    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        ASCSDKInterface.Instance.OnVideoCallBack = (status) =>
        {
            if (status == CallBackStatus.SUCCEED)
            {
                if (ADSuccAction != null)
                {
                    ADSuccAction();
                }
            }
            else
            {
                if (ADFailedAction != null)
                {
                    ADFailedAction();
                }
                Singleton<TipsPools>.Instance.InstantiateTips("视频加载失败");
            }
            // Runs for both outcomes, undoing the BGMPause made before playback.
            AudioController.Instance.BGMReplay();
        };


    }



    /// <summary>
    /// 展示视频
    /// </summary>
    /// <param name="aDPoint">广告位</param>
    /// <param name="succAction">成功回调</param>
    /// <param name="failedAction">失败回调</param>
    public void ShowVideo(ADPointEnum aDPoint, Action succAction = null,Action failedAction=null)
    {
        // Each call overwrites both fields, so a second request made before the first video
        // reports back takes over its result.
        ADSuccAction = succAction;
        ADFailedAction = failedAction;

        if (ASCSDKInterface.Instance.GetVideoFlag())
        {
            AudioController.Instance.BGMPause();
            ASCSDKInterface.Instance.ShowVideo();
            ADPoint = (int)aDPoint;
        }
        else
        {
            // With no video ready, the failure action runs synchronously inside ShowVideo and the
            // music is never paused.
            if (ADFailedAction != null)
            {
                ADFailedAction();
            }
            Singleton<TipsPools>.Instance.InstantiateTips("视频未准备");
        }

    }
}
