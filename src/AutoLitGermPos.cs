/*
 * Places a light object vertically at a per-mille share of 960 units, scaled to the screen's
 * aspect and keeping its original sign.
 */
using UnityEngine;

/// <summary>
/// 自动调整灯泡位置
/// </summary>
public class AutoLitGermPos : MonoBehaviour {

    [Range(0, 1000)]
    /// <summary>
    /// 这个数值是一张灯泡挂在灯绳末端时的图片的实例Y坐标
    /// </summary>
    public float posYPer;
    void Start () {
        float designRatio = 16 / 9f;//基准设备宽高比
        float designWidth = Screen.width * designRatio * 0.5f;//计算基准设备的屏幕宽度的一半;
        // For a 1080 wide, 1920 high screen, the design width is 960 and the scale is 1, so
        // posYPer 500 gives y = 480.
        float xScale = (Screen.height/ 2) / designWidth ;
        float tarY = 960 * (posYPer / 1000);
        if (transform.localPosition.y < 0)
            tarY = -tarY;

        Vector3 posLoc = transform.localPosition;
        posLoc.y = tarY * xScale;
        transform.localPosition = posLoc;
    }
}
