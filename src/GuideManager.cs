using Assets.Scripts.EventCenterController;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 新手指引: opens one step at a time. Steps 1 and 2 let slot 0 and slot 1 be tapped once to kill
/// the germ of that needle's colour; step 3 lets the needle of slot 0 be dragged onto slot 2 to
/// fire the mixed bullet at the mixed germ. Each GuideEnemy destroyed (OnNextGuide) moves on; after
/// the last one the guide is saved as over and the Game scene loads.
/// </summary>
public class GuideManager : MonoBehaviour
{
    public static GuideManager instance;

    /// <summary>
    /// One flag per guide slot (GuidePlayer.player), read and cleared by GuidePlayer.
    /// </summary>
    public bool[] canClickD = new bool[3];
    public bool[] canSlideD = new bool[3];

    /// <summary>
    /// Finger hint of step 3; its Animator has the trigger "thirdStep".
    /// </summary>
    public GameObject thirdStepFinger;

    /// <summary>
    /// The three slots, by their player index.
    /// </summary>
    public GuidePlayer[] guidePlayers;

    /// <summary>
    /// The germ (with GuideEnemy) of each step, shown when its step opens.
    /// </summary>
    public GameObject[] guideEnemys;

    private int step;

    private void Awake()
    {
        instance = this;
        MEventCenter.AddListener(MEventType.OnNextGuide, OnNextGuide);
    }

    private void Start()
    {
        TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.state_teachlevel_enter);
        ShowStep();
    }

    private void ShowStep()
    {
        guideEnemys[step].SetActive(true);
        if (step < 2)
        {
            canClickD[step] = true;
            guidePlayers[step].clickFinger.SetActive(true);
        }
        else
        {
            canSlideD[0] = true;
            thirdStepFinger.SetActive(true);
            thirdStepFinger.GetComponent<Animator>().SetTrigger("thirdStep");
        }
    }

    private void OnNextGuide()
    {
        step++;
        if (step < guideEnemys.Length)
        {
            ShowStep();
        }
        else if (step == guideEnemys.Length)
        {
            TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.state_teachlevel_finnish);
            DataMgr.SaveBool(NormalKeysEnum.GuideIsOver.ToString(), true);
            SceneManager.LoadScene("Game");
        }
    }

    private void OnDestroy()
    {
        MEventCenter.RemoveListener(MEventType.OnNextGuide, OnNextGuide);
    }
}
