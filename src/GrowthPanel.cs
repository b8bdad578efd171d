/*
 * Runs the upgrade screen, which has four tabs (energy, needle, coin earnings and skin) with one
 * sub-panel visible at a time. Awake wires the tab buttons and subscribes to status changes.
 * ShowFun slides the panel in and opens the needle tab. When the status becomes Fightting, the
 * panel slides out and destroys itself only after that tween completes.
 */
using Assets.Scripts.EventCenterController;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

//成长界面
public class GrowthPanel : UIPanelBase
{
    public Transform growthpanelTrans;
    public Animator btnlistAnimator;
    public Button intensifyEnergirBtn;
    public Button intensifyNeedleBtn;
    public Button intensifyCoinEarningsBtn;
    public Button skinBtn;
    public GameObject intensifyEnergirPanel;
    public GameObject intensifyNeedlePanel;
    public GameObject intensifyCoinEarningsPanel;
    public GameObject skinPanel;    

    private void Awake()
    {
        // Button wiring happens in Awake so it runs once per instance, before any ShowFun call.
        OptionBtn();
        MEventCenter.AddListener<GameStatus>(MEventType.OnChangeGameStatus, OnChangeGameStatus);
    }

    void OnChangeGameStatus(GameStatus _gameStatus)
    {
        switch (_gameStatus)
        {
            case GameStatus.Fightting:
                CloseFun();
                break;
        }
    }

    public override void CloseFun()
    {
        // Destroy waits for the hide tween's OnComplete so the slide-out can finish before the
        // object is removed.
        TweenHideOrShow(growthpanelTrans, false,1, 600, TweenType.up).OnComplete(() =>
            {
                Destroy(gameObject);
            });
    }

    public override void ShowFun()
    {
        // Uses the same distance, duration and direction as the hide tween, so showing and hiding
        // mirror each other.
        TweenHideOrShow(growthpanelTrans, true,1,600,TweenType.up);
        BtnListClick(GrowthBtnlistEnum.IntensifyNeedle);        
    }

    public void BtnListClick(GrowthBtnlistEnum growthBtnlistEnum)
    {
        // The animator trigger carries the enum's name, so each tab needs a matching trigger.
        btnlistAnimator.SetTrigger(growthBtnlistEnum.ToString());
        // Each panel compares against a different value, so exactly one of the four is active
        // after any call.
        intensifyEnergirPanel.SetActive(growthBtnlistEnum == GrowthBtnlistEnum.IntensifyEnergir);
        intensifyNeedlePanel.SetActive(growthBtnlistEnum == GrowthBtnlistEnum.IntensifyNeedle);
        intensifyCoinEarningsPanel.SetActive(growthBtnlistEnum == GrowthBtnlistEnum.IntensifyCoinEarnings);
        skinPanel.SetActive(growthBtnlistEnum == GrowthBtnlistEnum.Skin);
    }

    private void OptionBtn()
    {
        intensifyEnergirBtn.onClick.AddListener(() =>
        {
            // Each tab button plays the click sound, then switches to its own tab.
            AudioController.Instance.OnBtnClickSound();
            BtnListClick(GrowthBtnlistEnum.IntensifyEnergir);
        });
        intensifyNeedleBtn.onClick.AddListener(() =>
        {
            AudioController.Instance.OnBtnClickSound();
            BtnListClick(GrowthBtnlistEnum.IntensifyNeedle);
        });
        intensifyCoinEarningsBtn.onClick.AddListener(() =>
        {
            AudioController.Instance.OnBtnClickSound();
            BtnListClick(GrowthBtnlistEnum.IntensifyCoinEarnings);
        });
        skinBtn.onClick.AddListener(() =>
        {
            AudioController.Instance.OnBtnClickSound();
            BtnListClick(GrowthBtnlistEnum.Skin);
        });
    }

    private void OnDestroy()
    {
        // Unsubscribes so a panel destroyed by CloseFun no longer reacts to status changes.
        MEventCenter.RemoveListener<GameStatus>(MEventType.OnChangeGameStatus, OnChangeGameStatus);
    }
}
