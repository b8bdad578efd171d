/*
 * Counts down t seconds with an on-screen number and a countdown sound, then revives the player,
 * sets the game back to fighting and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.EventCenterController;

public class WaitPanel : UIPanelBase
{
    public Text TimeText;
    public float t;

    private void OnEnable()
    {
        ShowFun();
        AudioController.Instance.SoundPlay(MusicNameEnum.vf_fight_countdown_01.ToString(), 1);
    }

    private void Update()
    {
        // Shown rounded up before subtracting, e.g. t of 2.3 shows "3".
        TimeText.text = Mathf.Ceil(t).ToString();
        t -= Time.deltaTime;

        if (t <= 0)
        {
            MEventCenter.Broadcast(MEventType.OnDefaultExcute, DefaultExcuteEnum.Relive);
            GameManager.Instance.ChangeStatus(GameStatus.Fightting);
            // Destroying the panel runs OnDisable, which stops the countdown sound.
            Destroy(gameObject);
        }
    }

    public override void ShowFun()
    {
        FadeInOrOut(0.5f);
    }

    private void OnDisable()
    {
        AudioController.Instance.SoundStop(MusicNameEnum.vf_fight_countdown_01.ToString());
    }
}
