/*
 * Runs the startup scene. It loads the next scene in the background but keeps it from activating
 * until two things are true: the logo animation has ended, reported through LogoAnimEnd, and every
 * Loader has succeeded. Both events call GotoNextScene, which checks both conditions. The static
 * loaders form a chain started from Start, with each OnSuccess starting the next one, and
 * Loader.OnAnySuccess rechecks the gate after every step.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadDate : MonoBehaviour
{
    public Animator logoAC;

    private bool animEnd;
    private AsyncOperation async;
    public static bool isHighScreen;            //屏幕是否是全面屏

    /// <summary>
    /// Creates the ServerTime object when there is none; ServerTime destroys itself after three
    /// minutes in the background and reloads this scene, so a new one fetches the time again.
    /// </summary>
    private void Awake()
    {
        Input.multiTouchEnabled = false;     //关闭多点触控
        if (ServerTime.instance == null)
        {
            GameObject serverTimeObj = new GameObject();
            serverTimeObj.name = "ServerTime";
            serverTimeObj.AddComponent<ServerTime>();
        }
    }

    private void Start()
    {
        // Players whose GuideIsOver flag is saved go to the Game scene; everyone else goes to
        // Guide.
        if (DataMgr.GetBool(NormalKeysEnum.GuideIsOver.ToString()))
        {
            async = SceneManager.LoadSceneAsync("Game");
        }
        else
        {
            async = SceneManager.LoadSceneAsync("Guide");
        }
        // Holding back activation lets the scene load fully while the logo plays, without
        // switching to it.
        async.allowSceneActivation = false;

        // This is set before AppConfig.Start, so every success in the chain rechecks the gate.
        Loader.OnAnySuccess = (sender) => {
            GotoNextScene();
        };
        AppConfig.Start();

        int width = Screen.width;
        int height = Screen.height;
        Debug.Log(height * 1f / width);
        // For example, 2340 by 1080 gives about 2.17, which is over 1.9, so isHighScreen is true;
        // 1920 by 1080 gives about 1.78 and sets it false.
        if (height * 1f / width > 1.9f)
        {
            isHighScreen = true;
        }
        else
        {
            isHighScreen = false;
        }
    }

    public void LogoAnimEnd()
    {
        animEnd = true;
        // Whichever comes later, this call or the last loader success, opens the gate, because
        // both paths call GotoNextScene.
        GotoNextScene();
    }

    private void GotoNextScene()
    {
        // async is assigned in Start before the chain begins, so it is set by the time any success
        // reaches this check.
        if (animEnd && Loader.IsAllLoaderSuccess)
        {
            async.allowSceneActivation = true;
        }
    }

    /// <summary>
    /// Chain start: AppConfig, then ConfigDataLoader, then PlayerData, then TalkingDataLoader, each
    /// started from the previous OnSuccess.
    /// </summary>
    static Loader AppConfig = new Loader()
    {
        Name = "AppConfig",
        OnStart = (sender) => {
            GL.Clear(false, true, Color.black);
            Debug.unityLogger.logEnabled = true;
            Application.targetFrameRate = 60;
            // A sleepTimeout of -1 is SleepTimeout.NeverSleep, which keeps the screen from
            // dimming.
            Screen.sleepTimeout = -1;
            // Succeeds at once, which runs OnSuccess and so starts the next loader within this
            // same call.
            sender.Success();
        },
        OnSuccess = (sender) => {
            ConfigDataLoader.Start();
        }
    };

    static Loader ConfigDataLoader = new Loader()
    {
        Name = "ConfigDataLoader",
        OnStart = (sender) => {
            // The config tables are loaded before PlayerData starts, so every later step finds
            // them filled.
            GameSetting.LoadData();
            Map_Set.LoadData();
            Wellen.LoadData();
            Grow.LoadData();
            Language.LoadData();
            Mission.LoadData();
            Monster.LoadData();
            Item.LoadData();
            Buff.LoadData();
            Sign.LoadData();
            GameSetting.LoadData();
            sender.Success();
        },
        OnSuccess = (sender) => {
            PlayerData.Start();
        },
    };

    private static Loader PlayerData = new Loader()
    {
        Name = "PlayerData",
        OnStart = (sender) => {
            // Runs on first launch only. While OnInit is unset, default balances and levels are
            // written and the flag is then saved, so later launches keep their progress.
            if (!DataMgr.GetBool(NormalKeysEnum.OnInit.ToString()))
            {
                DataMgr.SaveInt(NormalKeysEnum.Jewel.ToString(), 0);
                DataMgr.SaveString(NormalKeysEnum.Gold.ToString(), "0");
                DataMgr.SaveInt(NormalKeysEnum.CurLevel.ToString(), 1);
                DataMgr.SaveInt(NormalKeysEnum.NeedleLevel.ToString(), 1);
                DataMgr.SaveBool(NormalKeysEnum.OnInit.ToString(), true);
                DataMgr.SaveInt(NormalKeysEnum.Power.ToString(), 80);
            }
            // Runs on every launch, after any defaults have been saved.
            CurrentLevelData.instance.Init();
            sender.Success();
        },
        OnSuccess = (sender) => {
            TalkingDataLoader.Start();
        },
    };

    private static Loader TalkingDataLoader = new Loader()
    {
        Name = "TalkingDataLoader",
        OnStart = (sender) => {
            // Both SDKs are initialised here, before OnSuccess sets the account.
            TalkingDataSDK.instance.ExcuteTalkingDataFun(ExcuteTypeEnum.Init);
            ASCSDKInterface.Instance.Init();
            sender.Success();
        },
        OnSuccess = (sender) => {
            // The device ID is used as both account ID and account name, and the app version fills
            // the server field.
            TalkingDataSDK.instance.ExcuteTalkingDataFun(ExcuteTypeEnum.SetAccount,
                new AccountModel()
                {
                    accountId = GetReportInfoTools.GetDeviceID(),
                    accountName = GetReportInfoTools.GetDeviceID(),
                    accountType = AccountType.ANONYMOUS,
                    Level = 1,
                    gameServer = Application.version,
                });
        },

    };
}
