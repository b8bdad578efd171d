/*
 * Runs the start screen: its button either spends the entry cost and starts a fight or sends the
 * player to PowerPanel when the cost can't be paid. The cost is item 3, in the amount given by
 * game setting 11. ShowFun syncs the button with the game's current status, and the panel destroys
 * itself once the status becomes Fightting.
 */
using Assets.Scripts.EventCenterController;
using UnityEngine;
using UnityEngine.UI;

public class MainPanel : UIPanelBase
{
    public Button StartBtn;
    private void Awake()
    {
        OptionBtn();
        MEventCenter.AddListener<GameStatus>(MEventType.OnChangeGameStatus, OnChangeGameStatus);
    }
    public override void ShowFun()
    {
        // Applies the current status directly, so a panel shown mid-game matches the state it
        // missed.
        OnChangeGameStatus(Singleton<GameManager>.Instance.gameStatus);
    }

    public override void CloseFun()
    {
        Destroy(gameObject);    
    }
    void OnChangeGameStatus(GameStatus _gameStatus)
    {
       switch (_gameStatus)
        {
            case GameStatus.None:
                // The start button is visible only in None and hidden in Revive.
                StartBtn.gameObject.SetActive(true);
                break;
            case GameStatus.Fightting:
                CloseFun();
                break;
            case GameStatus.Revive:
                StartBtn.gameObject.SetActive(false);
                break;
        }        
    }

    private void OptionBtn()
    {
        StartBtn.onClick.AddListener(() =>
        {
            AudioController.Instance.OnBtnClickSound();
            // The cost is checked first and subtracted only when it is affordable, so the fight
            // never starts on an unpaid cost.
            if (Item.CheckItemIsEnough(3, GameSetting.GetValueByID(11)))
            {
                Item.GetOrCostItem(3, GameSetting.GetValueByID(11), ItemExcuteType.sub);
                Singleton<EnemySpawn>.Instance.StartGame();
                // Enemy spawning starts before the status change, which also closes this panel.
                Singleton<GameManager>.Instance.ChangeStatus(GameStatus.Fightting);                
            }
            else
            {
                // Without enough of item 3, PowerPanel opens with items 2 and 3, and the analytics
                // event records that visit.
                var powerPanel=UIManager.instance.ShowUIPanel(UIPanelEnum.PowerPanel.ToString()).GetComponent<PowerPanel>();
                powerPanel.InitData(Item.GetDataByID(2), Item.GetDataByID(3));
                TalkingDataSDK.instance.ExcuteNoParCustomEvent(CustomEventIDEnum.state_DiaToPower_enter);
            }
        });
    }

    private void OnDestroy()
    {
        MEventCenter.RemoveListener<GameStatus>(MEventType.OnChangeGameStatus, OnChangeGameStatus);
    }
}
