/*
 * Creates, caches and shows UI panels by prefab name, and switches the visible set of panels and
 * the music when the game status changes. ShowUIPanel reuses a live instance from uiPanels or
 * instantiates the prefab from FileManager, parents it under the canvas picked by the panel's
 * uiTypes and calls its ShowFun. Awake subscribes OnChangeGameStatus to the event centre and
 * OnDestroy removes that listener again.
 */
using System.Collections.Generic;
using Assets.Scripts.EventCenterController;
using UnityEngine;

/// <summary>
/// UI管理器:用来管理界面的实例化与移除、界面集合
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager instance;

    public Dictionary<string, GameObject> uiPanels = new Dictionary<string, GameObject>();

    /// <summary>
    /// Indexed by the integer value of UITypes, so its order must match that enum.
    /// </summary>
    public List<Transform> canvases;

    private void Awake()
    {
        instance = this;
        MEventCenter.AddListener<GameStatus>(MEventType.OnChangeGameStatus, OnChangeGameStatus);
    }

    /// <summary>
    /// UI界面的显示
    /// </summary>
    /// <param name="_name"></param>
    /// <returns></returns>
    public GameObject ShowUIPanel(string _name)
    {
        GameObject _uiPanel;
        // A panel that destroyed itself compares equal to null under Unity's object rules, so it
        // falls through and is recreated.
        if (uiPanels.ContainsKey(_name) && uiPanels[_name] != null)
        {
            _uiPanel = uiPanels[_name];
        }
        else
        {
            if (uiPanels.ContainsKey(_name))
            {
                // Drops the stale entry so the Add below doesn't throw on an existing key.
                uiPanels.Remove(_name);
            }
            _uiPanel = Instantiate(FileManager.GetUIPrefab(_name));
            uiPanels.Add(_name, _uiPanel);
        }
        UIPanelBase panel = _uiPanel.GetComponent<UIPanelBase>();
        // worldPositionStays false keeps the prefab's local layout under the new canvas.
        _uiPanel.transform.SetParent(canvases[(int)panel.uiTypes], false);
        // ShowFun runs on every call, cached panels included.
        panel.ShowFun();
        return _uiPanel;
    }

    private void OnChangeGameStatus(GameStatus status)
    {
        switch (status)
        {
            case GameStatus.None:
                ShowUIPanel(UIPanelEnum.MainPanel.ToString());
                ShowUIPanel(UIPanelEnum.LevelPanel.ToString());
                ShowUIPanel(UIPanelEnum.GrowthPanel.ToString());
                ShowUIPanel(UIPanelEnum.CurrencyPanel.ToString());
                ShowUIPanel(UIPanelEnum.MenuePanel.ToString());
                ShowUIPanel(UIPanelEnum.CoinRewardPanel.ToString());
                AudioController.Instance.BGMPlay(MusicNameEnum.vf_main_bgm_01.ToString(), 1);
                break;
            case GameStatus.Fightting:
                ShowUIPanel(UIPanelEnum.GamePanel.ToString());
                AudioController.Instance.BGMPlay(MusicNameEnum.vf_fight_bgm_01.ToString(), 1);
                break;
            case GameStatus.Revive:
                ShowUIPanel(UIPanelEnum.DefeatPanel.ToString());
                AudioController.Instance.SoundPlay(MusicNameEnum.vf_fight_fail_02.ToString(), 1);
                AudioController.Instance.BGMPause();
                break;
            case GameStatus.Settlement:
                ShowUIPanel(UIPanelEnum.SettlementPanel.ToString());
                ShowUIPanel(UIPanelEnum.CurrencyPanel.ToString());
                AudioController.Instance.BGMPause();
                break;
        }
    }

    private void OnDestroy() {
         MEventCenter.RemoveListener<GameStatus>(MEventType.OnChangeGameStatus, OnChangeGameStatus);
     }

}
