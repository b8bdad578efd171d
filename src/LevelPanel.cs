/*
 * Shows a strip of level numbers (previous, current and upcoming) inside a ScrollRect and moves it
 * with the game status. Entering Fightting or Settlement tweens the whole group to that state's
 * anchor position and scale. After the settlement scale tween, a level that was not lost plays an
 * advance animation: it scrolls the content left and swaps the emphasis between the current and
 * next icons. ShowFun, also run when the status returns to None, rewrites the numbers from
 * currentLevelId. It then stops any running advance tweens and restores the starting layout.
 */
using System.Collections.Generic;
using Assets.Scripts.EventCenterController;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LevelPanel : UIPanelBase
{
    public Transform levelGroupTrans;
    public Transform fighttingLevelGroupTrans;
    public Transform settlementLevelGroupTrans;
    public ScrollRect scrollRect;
    public Image bgIma;
    public List<Text> levelTxts;
    /// <summary>
    /// Holds the advance animation's tweens so ShowFun can pause them before it resets positions
    /// and sizes.
    /// </summary>
    List<Tweener> tweeners = new List<Tweener>();
    private void Awake()
    {
        MEventCenter.AddListener<GameStatus>(MEventType.OnChangeGameStatus, OnChangeGameStatus);
    }

    void OnChangeGameStatus(GameStatus _gameStatus)
    {
        switch (_gameStatus)
        {
            case GameStatus.None:
                // Returning to None hides the background and refreshes the strip from the current
                // level id.
                bgIma.enabled = false;
                ShowFun();
                break;
            case GameStatus.Fightting:
                bgIma.enabled = false;
                levelGroupTrans.DOMove(fighttingLevelGroupTrans.position, 1);
                levelGroupTrans.DOScale(fighttingLevelGroupTrans.localScale, 1);
                break;
            case GameStatus.Settlement:
                bgIma.enabled = true;
                levelGroupTrans.DOMove(settlementLevelGroupTrans.position, 1);
                // The advance animation waits for the scale tween so it plays on the settled
                // layout.
                levelGroupTrans.DOScale(settlementLevelGroupTrans.localScale, 1).OnComplete(() =>
                {
                    AddLevelAnim();
                });
                break;
            case GameStatus.Revive:
                break;
        }
    }

    void AddLevelAnim()
    {
        // A lost level keeps the strip where it is.
        if (!CurrentLevelData.instance.isDefeate){
            tweeners.Clear();
            // Shifts the content 230 units left over one second, bringing the next icon into the
            // current slot.
            tweeners.Add(scrollRect.content.DOLocalMoveX(-230, 1));
            // Child 1 is the current level's icon and child 2 the next one, so the content needs
            // at least three children; the current icon shrinks to 180 and dims to 0.6 alpha while
            // the next grows to 250 at full alpha.
            var currentIma = scrollRect.content.GetChild(1).GetComponent<Image>();
            tweeners.Add(currentIma.DOFade(0.6f, 1));
            tweeners.Add(currentIma.rectTransform.DOSizeDelta(new Vector2(180, 180), 1));
            var nextIma = scrollRect.content.GetChild(2).GetComponent<Image>();
            tweeners.Add(nextIma.DOFade(1, 1));
            tweeners.Add(nextIma.rectTransform.DOSizeDelta(new Vector2(250, 250), 1));
        }
    }

    public override void ShowFun()
    {
        int level = CurrentLevelData.instance.currentLevelId;

        // Slot 0 holds the previous level, slot 1 the current level, and later slots the levels
        // after it.
        for (int i = 0; i < levelTxts.Count; i++)
        {
            if (i==0)
            {
                // Level 1 has no previous level, so slot 0's text, its parent image and its object
                // are all hidden.
                if (level==1){
                    levelTxts[i].text = "";
                    levelTxts[i].transform.parent.gameObject.GetComponent<Image>().enabled = false;
                    levelTxts[i].gameObject.SetActive(false);
                }
                else
                {
                    levelTxts[i].transform.parent.gameObject.GetComponent<Image>().enabled = true;
                    levelTxts[i].gameObject.SetActive(true);
                    levelTxts[i].text = (level - 1).ToString();
                }
            }
            else if (i==1)
            {
                levelTxts[i].text = level.ToString();
            }
            else
            {
                // Example: at level 7, slot 2 shows 8 and slot 3 shows 9.
                levelTxts[i].text = (level + i - 1).ToString();
            }
        }

        for (int i = 0; i < tweeners.Count; i++)
        {
            // Pausing stops unfinished advance tweens from overwriting the reset values below.
            tweeners[i].Pause();
        }
        tweeners.Clear();
        // Returns the content to its starting position, undoing the 230-unit shift from
        // AddLevelAnim.
        scrollRect.content.transform.localPosition = new Vector3(0, 0, 0);
        var currentIma = scrollRect.content.GetChild(1).GetComponent<Image>();
        // A zero-duration fade sets the alpha immediately, restoring the current icon to full
        // alpha at 250 and the next to 0.6 at 180.
        currentIma.DOFade(1, 0);
        currentIma.rectTransform.sizeDelta = new Vector2(250, 250);
        var nextIma = scrollRect.content.GetChild(2).GetComponent<Image>();
        nextIma.DOFade(0.6f, 0);
        nextIma.rectTransform.sizeDelta = new Vector2(180, 180);
    }

    public override void CloseFun()
    {
        Destroy(gameObject);
    }

    private void OnDestroy()
    {
        MEventCenter.RemoveListener<GameStatus>(MEventType.OnChangeGameStatus, OnChangeGameStatus);
    }
}
