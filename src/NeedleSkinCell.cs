/*
 * Shows one needle skin and lets the player equip it. The skin is locked until the needle level
 * reaches the item's Type_Child, is in use when its ID matches the current needle, and is
 * otherwise unused. Clicking an unused skin asks CurrentLevelData to switch to it; SkinElement
 * refreshes all cells when OnUseNeedleSkinChanged is broadcast.
 */
using UnityEngine;
using UnityEngine.UI;

public class NeedleSkinCell : MonoBehaviour {
    public Button skinBtn;
    public Image iconIma;
    public GameObject unlockImaObj;

    public GameObject unlockTag;
    public GameObject unUseTag;
    public GameObject useTag;

    public Text desTxt;

    /// <summary>
    /// Set by InitUI; RefreshUI and the click handler both read it, so InitUI must run before
    /// either.
    /// </summary>
    private Item item;
    private NeedleSkinCellStatus needleSkinCellStatus;

    private void Awake() {
        OptionButton();
    }

    public void InitUI(Item _item) {
        item = _item;
        gameObject.SetActive(true);
        RefreshUI();
    }

    public void RefreshUI() {
        // Type_Child acts as the unlock level: a skin with 5 unlocks at needle level 5.
        if (CurrentLevelData.instance.needleLevel >= item.Type_Child) {
            if (CurrentLevelData.instance.currentUseNeedleId == item.ID) {
                needleSkinCellStatus = NeedleSkinCellStatus.Use;
                desTxt.text = "正在使用";
            } else {
                needleSkinCellStatus = NeedleSkinCellStatus.UnUse;
                desTxt.text = "未使用";
            }
        } else {
            needleSkinCellStatus = NeedleSkinCellStatus.UnLock;
            // A locked skin shows its description in place of a status text.
            desTxt.text = item.Des;
        }
        iconIma.sprite = FileManager.GetIcon(item.Icon);
        unlockTag.SetActive(needleSkinCellStatus == NeedleSkinCellStatus.UnLock);
        unUseTag.SetActive(needleSkinCellStatus == NeedleSkinCellStatus.UnUse);
        useTag.SetActive(needleSkinCellStatus == NeedleSkinCellStatus.Use);
        unlockImaObj.SetActive(needleSkinCellStatus == NeedleSkinCellStatus.UnLock);
        // Locked skins swap the icon for the lock image.
        iconIma.gameObject.SetActive(needleSkinCellStatus != NeedleSkinCellStatus.UnLock);
    }

    //按钮事件
    void OptionButton() {
        skinBtn.onClick.AddListener(() => {
            AudioController.Instance.OnBtnClickSound();
            // Locked skins only log a message and return.
            if (needleSkinCellStatus == NeedleSkinCellStatus.UnLock) {
                Debug.Log("该皮肤还未解锁");
                return;
            }
            // A skin already in use is ignored, so re-selecting it does nothing.
            if (needleSkinCellStatus == NeedleSkinCellStatus.UnUse) {
                CurrentLevelData.instance.ChangeUseNeedleSkin(item.ID);
            }
        });
    }
}
