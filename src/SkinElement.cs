/*
 * Lists every needle skin item on a panel. On the first enable it clones the skinCell template
 * once per item and initialises each clone. Later enables, and each OnUseNeedleSkinChanged
 * broadcast, only refresh the existing cells.
 */
using Assets.Scripts.EventCenterController;
using System.Collections.Generic;
using UnityEngine;

public class SkinElement : MonoBehaviour {
    public GameObject skinCell;
    private List<Item> needleSkins = new List<Item>();
    private List<NeedleSkinCell> needleSkinCells = new List<NeedleSkinCell>();

    /// <summary>
    /// Stops a later enable from cloning the cells a second time.
    /// </summary>
    private bool isInit;

    private void Awake() {
        // Registered in Awake and removed in OnDestroy, so the panel refreshes while hidden too.
        MEventCenter.AddListener(MEventType.OnUseNeedleSkinChanged, RefreshUI);
    }

    private void OnEnable() {
        InitUI();
    }

    public void InitUI() {
        //如果初始化过就只刷新ui
        if (isInit) {
            RefreshUI();
            return;
        }
        //第一次初始化生成皮肤对象
        SpawnSkinCell();
    }

    public void RefreshUI() {
        for (int i = 0; i < needleSkinCells.Count; i++) {
            needleSkinCells[i].RefreshUI();
        }
    }

    void SpawnSkinCell() {
        needleSkins = Item.GetDataByType(ItemTypeEnum.NeedleSkin);
        for (int i = 0; i < needleSkins.Count; i++) {
            // Clones go under the template's own parent.
            NeedleSkinCell _cell = Instantiate(skinCell, skinCell.transform.parent).GetComponent<NeedleSkinCell>();
            needleSkinCells.Add(_cell);
            _cell.InitUI(needleSkins[i]);
        }
        isInit = true;
    }

    private void OnDestroy()
    {
        MEventCenter.RemoveListener(MEventType.OnUseNeedleSkinChanged, RefreshUI);
    }
}
