/*
 * Broadcasts OnNextGuide each time this object is destroyed.
 */
using UnityEngine;

public class GuideEnemy : MonoBehaviour
{
    private void OnDestroy()
    {
        Assets.Scripts.EventCenterController.MEventCenter.Broadcast(Assets.Scripts.EventCenterController.MEventType.OnNextGuide);
    }
}
