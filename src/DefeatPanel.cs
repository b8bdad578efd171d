/*
 * Shows the post-defeat countdown, which offers a revive through a rewarded video or an immediate
 * retry. Start reads the countdown length from the level's map data and wires both buttons. Update
 * drains a radial fill each frame; when it empties, the game moves to Settlement and the panel
 * destroys itself. A successful revive either resumes the level through WaitPanel when germs
 * remain, or counts the level as cleared when none remain. Retry resets enemies and the needle
 * effect, restarts spawning and broadcasts Retry so other panels can reset before the status
 * returns to Fightting.
 */
using Assets.Scripts.EventCenterController;
using UnityEngine;
using UnityEngine.UI;

public class DefeatPanel : UIPanelBase
{
    public Image ReliveSlider;
    public float ReliveTime;
    public Button ReliveBtn;
    public Button ReTryBtn;
    float TimeDown;
    private void Start()
    {
        ReliveTime = float.Parse(CurrentLevelData.instance.map_Set.ReliveCount);
        // The countdown starts full: TimeDown / ReliveTime is 1.
        TimeDown = ReliveTime;
        ReliveBtn.onClick.AddListener(() =>
        {
            // Pauses the game while the ad plays; a completed or a failed ad sets the time scale
            // back to 1.
            Time.timeScale = 0;
            AD_SDK.instance.ShowVideo(ADPointEnum.AD7, () =>
            {
                Time.timeScale = 1;
                AudioController.Instance.OnBtnClickSound();
                CloseFun();
                // Hp 0 lies just above the negative value at which GamePanel.ShowPlayerHp declares
                // defeat, so the player resumes with no health icons but is not defeated.
                CurrentLevelData.instance.curMap_Set.Hp = 0;
                if (CurrentLevelData.instance.curGermCount != 0)
                {
                    // Clearing the flag lets GamePanel.OnLevelProgressChange settle the level as
                    // won once the remaining germs die.
                    CurrentLevelData.instance.isDefeate = false;
                    UIManager.instance.ShowUIPanel(UIPanelEnum.WaitPanel.ToString());
                }
                else
                {
                    CurrentLevelData.instance.AddLevel();
                    Singleton<GameManager>.Instance.ChangeStatus(GameStatus.Settlement);
                }
                TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.btn_lose_AD);
            }, () => Time.timeScale = 1);
        });
        ReTryBtn.onClick.AddListener(() =>
        {
            AudioController.Instance.OnBtnClickSound();
            Singleton<EnemySpawn>.Instance.ClearEnemy();
            Singleton<NeedlePool>.Instance.ShowOrHideEffect(false);
            Singleton<EnemySpawn>.Instance.StartGame();
            // GamePanel handles Retry by running ShowFun, which resets its HP, power and progress
            // display before the status changes.
            MEventCenter.Broadcast(MEventType.OnDefaultExcute, DefaultExcuteEnum.Retry);
            Singleton<GameManager>.Instance.ChangeStatus(GameStatus.Fightting);
            CloseFun();
        });
    }

    public override void ShowFun()
    {
        TalkingDataSDK.instance.ExcuteTalkingDataFun(ExcuteTypeEnum.OnMission,
           new MissionModel()
           {
               missionEnum = MissionStatusEnum.faild,
               missionId = CurrentLevelData.instance.currentLevelId.ToString()
           });
    }
    void Update()
    {
        // Time.deltaTime is scaled, so the countdown stands still while the ad holds the time
        // scale at 0.
        TimeDown -= Time.deltaTime;
        ReliveSlider.fillAmount = TimeDown / ReliveTime;
        // Image clamps fillAmount to the range 0 to 1, so once TimeDown drops below zero the ratio
        // reads exactly 0; with ReliveTime 5 this fires after about 5 seconds of unpaused play.
        if (ReliveSlider.fillAmount == 0){
                Singleton<GameManager>.Instance.ChangeStatus(GameStatus.Settlement);
                CloseFun();
                Debug.Log("跳转结算界面");
        }
    }
    public override void CloseFun()
    {
        Destroy(gameObject);
    }
}
