// Stand-in for the ad SDK's entry point (ASCSDKInterface): Init, GetVideoFlag and ShowVideo as the
// game calls them. A rewarded video is ready unless VideoReady is switched off (environment variable
// ASC_SDK_NO_VIDEO=1 at start); a shown video "plays" and OnVideoCallBack(SUCCEED) follows on a later
// frame. Each call is printed with the prefix "[ad]".
using System;

public class ASCSDKInterface
{
    private static ASCSDKInterface instance;
    public static ASCSDKInterface Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ASCSDKInterface();
            }
            return instance;
        }
    }

    /// <summary>Whether a rewarded video is ready; tests may switch it.</summary>
    static readonly bool VideoReady = Environment.GetEnvironmentVariable("ASC_SDK_NO_VIDEO") != "1";

    /// <summary>Receives the outcome of each ShowVideo.</summary>
    public Action<CallBackStatus> OnVideoCallBack;

    public void Init()
    {
        Console.WriteLine("[ad] Init");
    }

    public bool GetVideoFlag()
    {
        Console.WriteLine("[ad] GetVideoFlag -> " + VideoReady);
        return VideoReady;
    }

    public void ShowVideo()
    {
        Console.WriteLine("[ad] ShowVideo");
        // The game's own frame-delay helper: the callback runs on the next frame, as the SDK calls
        // back after the video closes.
        DelayCallAction.Instance.DelayStart(1, () =>
        {
            Console.WriteLine("[ad] video closed: " + CallBackStatus.SUCCEED);
            if (OnVideoCallBack != null)
            {
                OnVideoCallBack(CallBackStatus.SUCCEED);
            }
        });
    }
}
