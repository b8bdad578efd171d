/*
 * Relays EndMove to the assigned TurnTablePanel so the spin can finish and pay out.
 */
using UnityEngine;

/// <summary>
/// 转盘运动动画方法触发
/// </summary>
public class TurnTableBg : MonoBehaviour
{

    public TurnTablePanel turnTablePanel;

    public void EndMove()
    {
        turnTablePanel.EndMove();
    }
}
