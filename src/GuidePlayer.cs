/*
 * Tutorial version of a player slot. It forwards drag and click input to its NeedleMove only while
 * GuideManager's canSlideD or canClickD flag for this slot's player index is set. Ending a drag
 * over the slot whose player is 2 plays that slot's shoot animation and a vibration. If that
 * slot's needle is also yellow, it fires the yellowred bullet from it and clears this slot's slide
 * flag. Any other drop shows the third-step finger hint again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using MoreMountains.NiceVibrations;

public class GuidePlayer : MonoBehaviour,IPointerClickHandler,IBeginDragHandler,IEndDragHandler,IDragHandler
{
    public NeedleMove needleMove;
    public GameObject clickFinger;

    public int player;

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (GuideManager.instance.canSlideD[player])
        {
            needleMove.OnBeginDrag(eventData);
            // Hides the drag hint once a permitted drag begins.
            GuideManager.instance.thirdStepFinger.SetActive(false);
        }
        
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (GuideManager.instance.canSlideD[player])
        {
            needleMove.OnDrag(eventData);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (GuideManager.instance.canSlideD[player])
        {
            needleMove.OnEndDrag(eventData);
            // Puts the needle back at this slot's sibling index after the drag.
            needleMove.transform.SetSiblingIndex(transform.GetSiblingIndex());

            GameObject gameObj = eventData.pointerCurrentRaycast.gameObject;

            bool isMerged = false;

            if (gameObj != null)
            {
                GuidePlayer guidePlayer = gameObj.GetComponent<GuidePlayer>();
                //判断当前玩家格子是否可以放置
                if (guidePlayer != null)
                {
                    //判断当前玩家是否在允许被投放的格子里
                    if (guidePlayer.player == 2)
                    {
                        NeedleMove playerNeedle = guidePlayer.needleMove;
                        playerNeedle.an.SetTrigger("IsShoot");
                        AudioController.Instance.ShakePlay(HapticTypes.VIBRATE);
                        #region 对应判定武器类型标签
                        if (playerNeedle.playerTypeEnum == PlayerTypeEnum.yellow)
                        {
                            // Cleared before shooting so this slot cannot be dragged again.
                            GuideManager.instance.canSlideD[player] = false;

                            playerNeedle.InstantiateBullet(playerNeedle.bullet[(int)BulletTypeEnum.player_bullet_yellowred01], gameObj.transform);
                            isMerged = true;
                        }
                        #endregion
                    }
                }
            }

            if (!isMerged)
            {
                // Reached on an empty drop, a drop on another slot or a non-yellow target; the
                // hint is shown and its animation restarted.
                GuideManager.instance.thirdStepFinger.SetActive(true);
                GuideManager.instance.thirdStepFinger.GetComponent<Animator>().SetTrigger("thirdStep");
            }



        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (GuideManager.instance.canClickD[player])
        {
            needleMove.OnPointerClick(eventData);
            // Each click is accepted once: the flag is cleared and the finger hint hidden.
            GuideManager.instance.canClickD[player] = false;
            clickFinger.SetActive(false);
        }
    }
}
