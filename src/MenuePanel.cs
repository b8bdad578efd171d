/*
 * A slide-out function menu. The menu tab and its strip of buttons tween 220 units along local x
 * to open or close, and each strip button opens another panel through UIManager before sliding the
 * strip back. ShowFun records the starting positions that every toggle measures from, so it has to
 * run before the first toggle. The red dots are refreshed whenever OnCheckHaveNewTip is broadcast.
 * ShowFun and a server-time success both send that broadcast and may open the sign panel on their
 * own.
 */
using Assets.Scripts.EventCenterController;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 功能菜单面板
/// </summary>
public class MenuePanel : UIPanelBase
{
    /// <summary>
    /// menueBtn moves with the strip. menueBigBtn is active only while the strip is out, so
    /// clicking it also closes the menu.
    /// </summary>
    public Button menueBtn;
    public Button menueBigBtn;
    public Button settingBtn;
    public Button AwardBtn;
    public Button TaskBtn;
    public Button AchBtn;
    public Button SignBtn;

    /// <summary>
    /// The order is fixed: 0 turntable, 1 task, 2 achievement, 3 sign. CheckHaveNewTip indexes 0 to
    /// 3 directly, so the list needs at least four entries.
    /// </summary>
    public List<GameObject> tipDots;
    /// <summary>
    /// This is the summary dot, shown when any entry of tipDots is active.
    /// </summary>
    public GameObject tipDot;

    public Transform buttonContent;

    /// <summary>
    /// This is true while the strip is slid out, and HideOrShowBtnContent flips it on every toggle.
    /// </summary>
    private bool isMenuOut;
    private bool canClickSetBtn;

    /// <summary>
    /// Both toggle directions are computed from these stored starts rather than the current
    /// position, so repeated toggles do not drift.
    /// </summary>
    private Vector3 startMenueBtnPos;

    private Vector3 startButtonContentPos;

    void Awake()
    {
        Init();
        // These listeners are added in Awake and removed in OnDestroy, so they live exactly as
        // long as the object.
        MEventCenter.AddListener<GameStatus>(MEventType.OnChangeGameStatus, OnChangeGameStatus);
        MEventCenter.AddListener(MEventType.OnGetServerTimeSucc, OnGetServerTimeSucc);
        MEventCenter.AddListener(MEventType.OnCheckHaveNewTip, CheckHaveNewTip);
    }

    /// <summary>
    /// A fight starting closes and destroys this panel; UIManager builds it again on None.
    /// </summary>
    private void OnChangeGameStatus(GameStatus _gameStatus)
    {
        if (GameStatus.Fightting == _gameStatus)
        {
            CloseFun();
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        OptionBtn();
    }

    /// <summary>
    /// 按钮绑定
    /// </summary>
    private void OptionBtn()
    {
        menueBtn.onClick.AddListener(delegate ()
        {
            AudioController.Instance.OnBtnClickSound();
            HideOrShowBtnContent();
        });

        menueBigBtn.onClick.AddListener(delegate ()
        {
            AudioController.Instance.OnBtnClickSound();
            HideOrShowBtnContent();
        });

        settingBtn.onClick.AddListener(delegate ()
        {
            ContentBtnFun(UIPanelEnum.SettingPanel.ToString());
        });

        TaskBtn.onClick.AddListener(delegate ()
        {
            ContentBtnFun(UIPanelEnum.TaskPanel.ToString());
        });
        AchBtn.onClick.AddListener(delegate ()
        {
            ContentBtnFun(UIPanelEnum.AchPanel.ToString());
        });
        SignBtn.onClick.AddListener(delegate ()
        {
            ContentBtnFun(UIPanelEnum.SignPanel.ToString());
        });
        AwardBtn.onClick.AddListener(delegate ()
        {
            ContentBtnFun(UIPanelEnum.TurnTablePanel.ToString());
        });
    }

    /// <summary>
    /// 按钮点击方法
    /// </summary>
    /// <param name="name"></param>
    private void ContentBtnFun(string name)
    {
        AudioController.Instance.OnBtnClickSound();
        UIManager.instance.ShowUIPanel(name);
        // The toggle runs after the target panel is opened. Because it flips isMenuOut, a strip
        // that was out slides back in.
        HideOrShowBtnContent();
    }

    /// <summary>
    /// 隐藏或是显示菜单按钮
    /// </summary>
    private void HideOrShowBtnContent()
    {
        if (isMenuOut)
        {
            // Both tweens last 0.5 s and return to the x values captured in ShowFun.
            menueBtn.transform.DOLocalMoveX(startMenueBtnPos.x, 0.5f);
            buttonContent.DOLocalMoveX(startButtonContentPos.x, 0.5f);

        }
        else
        {
            // For example, with a start x of -300 the strip moves to -80.
            var menueBtnPos = startMenueBtnPos.x + 220;
            var buttonContentPos = startButtonContentPos.x + 220;
            menueBtn.transform.DOLocalMoveX(menueBtnPos, 0.5f);
            buttonContent.DOLocalMoveX(buttonContentPos, 0.5f);
        }

        // The flag flips at once, not when the tween finishes. A second click during the motion
        // therefore sends a new tween toward the opposite target.
        isMenuOut = !isMenuOut;
        menueBigBtn.gameObject.SetActive(isMenuOut);
    }

    public override void CloseFun()
    {
        // The tab tweens out over 1 s. The panel is destroyed only in OnComplete, so the object
        // survives until the motion ends.
        TweenHideOrShow(menueBtn.transform, false, 1f, 200, TweenType.up).OnComplete(delegate ()
        {
            Destroy(gameObject);
        });
    }

    public override void ShowFun()
    {
        // The positions are captured here, while the panel is in its closed layout, and isMenuOut
        // is reset to match.
        startMenueBtnPos = menueBtn.transform.localPosition;
        startButtonContentPos = buttonContent.localPosition;
        isMenuOut = false;
        TweenHideOrShow(menueBtn.transform, true, 1f, 200, TweenType.up);
        // This can open SignPanel immediately whenever a sign-in is still available today.
        CheckIsAutoShowSignPanel();
        MEventCenter.Broadcast(MEventType.OnCheckHaveNewTip);
    }

    /// <summary>
    /// Server time may arrive after ShowFun. Until then SignPanel.CheckHaveNewTip returns false, so
    /// both checks run again here.
    /// </summary>
    private void OnGetServerTimeSucc()
    {
        MEventCenter.Broadcast(MEventType.OnCheckHaveNewTip);
        CheckIsAutoShowSignPanel();
    }

    private void CheckIsAutoShowSignPanel()
    {
        //如果可以签到，则自动打开签到界面
        if (SignPanel.CheckHaveNewTip())
        {
            UIManager.instance.ShowUIPanel(UIPanelEnum.SignPanel.ToString());
        }
    }

    private void CheckHaveNewTip()
    {
        bool isHaveNewTip = false;
        // Each dot takes its state from the matching panel's static check.
        tipDots[0].SetActive(TurnTablePanel.CheckHaveNewTip());
        tipDots[1].SetActive(TaskPanel.CheckHaveNewTip());
        tipDots[2].SetActive(AchPanel.CheckHaveNewTip());
        tipDots[3].SetActive(SignPanel.CheckHaveNewTip());
        for (int i = 0; i < tipDots.Count; i++)
        {
            // activeInHierarchy is false when a parent is inactive, so a dot under a hidden parent
            // does not count. The loop covers every entry, not just the four set above.
            if (tipDots[i].activeInHierarchy)
            {
                isHaveNewTip = true;
                break;
            }
        }
        tipDot.SetActive(isHaveNewTip);
    }

    private void OnDestroy()
    {
        MEventCenter.RemoveListener<GameStatus>(MEventType.OnChangeGameStatus, OnChangeGameStatus);
        MEventCenter.RemoveListener(MEventType.OnGetServerTimeSucc, OnGetServerTimeSucc);
        MEventCenter.RemoveListener(MEventType.OnCheckHaveNewTip, CheckHaveNewTip);
    }

}
