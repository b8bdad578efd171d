/*
 * Keeps the launcher slots in step with the game state and the chosen skin. Awake registers three
 * event listeners and OnDestroy removes the same three. On map setup it places the path points
 * from the level's NeedleOrder and rebuilds each slot's skin. A status change tweens every slot to
 * the fighting or idle height over one second. A skin change plays a flash effect and swaps the
 * models half a second later.
 */
using Assets.Scripts.EventCenterController;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NeedlePool : Singleton<NeedlePool> {
    public Transform fighttingTrans;
    public Transform noneTrans;    
    public List<Transform> needleTrans;
    public List<Transform> pathTrans;
    public GameObject BoomEffect;

    private void Awake() {
        // Instance is assigned in Awake so that other scripts can use it from their Start.
        Instance = this;
        // 游戏状态改变的时候
        MEventCenter.AddListener<GameStatus>(MEventType.OnChangeGameStatus, OnChangeGameStatus);
        MEventCenter.AddListener(MEventType.OnMapSetInit, Init);
        MEventCenter.AddListener(MEventType.OnUseNeedleSkinChanged, OnSkinChanged);
    }

    // The first OnMapSetInit is sent while loading, before this scene exists: apply the saved skin now.
    private void Start() {
        Init();
    }

    private void Init() {
        //重置位置数据
        var orders = CurrentLevelData.instance.map_Set.NeedleOrder;

        //快捷注释 左-280 -280 |0  0  |280  280

        //设置需要播放动画的目标位置
        pathTrans[orders[0] - 1].localPosition = new Vector3(-280, -800, 0);
        // NeedleOrder entries are 1-based pathTrans indexes, and only the first three are read.
        // Example: orders {2,3,1} puts pathTrans[1] at x -280, pathTrans[2] at 0 and pathTrans[0]
        // at 280, all at y -800.
        pathTrans[orders[1] - 1].localPosition = new Vector3(0, -800, 0);
        pathTrans[orders[2] - 1].localPosition = new Vector3(280, -800, 0);
        // Init passes true, so skins swap at once with no flash.
        ChangeSkin(true);
    }


    private void OnSkinChanged() {
        ChangeSkin(false);
    }

    private void ChangeSkin(bool isInit) {
        // The item in use supplies ChildItemID, one entry per slot in slot order, naming each
        // slot's skin item.
        var itemConfig = Item.GetDataByID(CurrentLevelData.instance.currentUseNeedleId);
        //遍历针筒列表
        for (int i = 0; i < needleTrans.Count; i++) {
            // Empty slots are skipped, so a slot is reskinned only if it already holds a model.
            if (needleTrans[i].childCount > 0) {
                // Only the text before the first ':' is parsed as the skin item ID; for example
                // "12:3" gives 12.
                var skinItemId = int.Parse(itemConfig.ChildItemID[i].Split(':')[0]);
                var childItem = Item.GetDataByID(skinItemId);

                //执行一个延迟处理，为了等播放特效之后才做
                float delay = 0;
                if (!isInit) {
                    Destroy(Instantiate(FileManager.GetEffect("flashlight"), needleTrans[i].position, Quaternion.identity), 1);
                    delay = 0.5f;
                }

                // Each delayed lambda gets its own copy of the index. Capturing the shared loop
                // variable i would give every callback the value it has after the loop.
                int index = i;
                DelayCallAction.Instance.DelayStart(delay, () => {
                    //删除现有皮肤
                    while (needleTrans[index].childCount > 0) {
                        DestroyImmediate(needleTrans[index].GetChild(0).gameObject);
                    }
                    //创建一个新的皮肤
                    Instantiate(FileManager.GetNeedlePrefab(childItem.Modle), needleTrans[index]);
                });
            }
        }
    }

    /// <summary>
    /// 显示或隐藏技能特效
    /// </summary>
    /// <param name="IsShow"></param>
    public void ShowOrHideEffect(bool IsShow) {
        // Finds NeedleMove components at any depth under this object; each must have
        // needleSkillEff assigned.
        foreach (var item in gameObject.GetComponentsInChildren<NeedleMove>()) {
            item.needleSkillEff.SetActive(IsShow);
        }
    }
    /// <summary>
    /// 游戏状态改变时
    /// </summary>
    /// <param name="_gameStatus"></param>
    private void OnChangeGameStatus(GameStatus _gameStatus) {
        // Only None and Fightting move the slots; any other status leaves them where they are.
        if (_gameStatus == GameStatus.None) {
            foreach (var item in needleTrans) {
                 item.DOMoveY(noneTrans.position.y, 1f);
            }
        }

        else if (_gameStatus == GameStatus.Fightting) {
            foreach (var item in needleTrans) {
                item.DOMoveY(fighttingTrans.position.y, 1f);
            }
        }
    }


    private void OnDestroy()
    {
        MEventCenter.RemoveListener<GameStatus>(MEventType.OnChangeGameStatus, OnChangeGameStatus);
        MEventCenter.RemoveListener(MEventType.OnMapSetInit, Init);
        MEventCenter.RemoveListener(MEventType.OnUseNeedleSkinChanged, OnSkinChanged);
    }
}
