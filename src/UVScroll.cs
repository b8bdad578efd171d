/*
 * Scrolls a RawImage's texture by moving its uvRect each frame by scrollDir times scrollSpeed on
 * each axis, with the rect size kept at one.
 */
using UnityEngine;
using UnityEngine.UI;

public class UVScroll : MonoBehaviour
{
    public Vector2 scrollSpeed = new Vector2(1.0f, 1.0f);
    public Vector2 scrollDir = new Vector2(1f, 0f);

    private RawImage rawImage;

    void OnEnable()
    {
        rawImage = gameObject.GetComponent<RawImage>();
    }

    void LateUpdate()
    {
        Vector2 curTextUV = rawImage.uvRect.position;
        // The step is applied once per frame and is not scaled by time, so the scroll speed
        // depends on the frame rate.
        curTextUV.x += scrollDir.x * scrollSpeed.x;
        curTextUV.y += scrollDir.y * scrollSpeed.y;
        Rect tranRect = new Rect(curTextUV, Vector2.one);
        rawImage.uvRect = tranRect;
    }
}
