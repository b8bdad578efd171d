/*
 * Moves an object vertically in proportion to a value clamped to 0–1, then invokes the optional
 * onValueChange callback.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class CustomSlider : MonoBehaviour {
    /// <summary>
    /// 当numValue值改变时的回调函数
    /// </summary>
    public Action onValueChange;
    /// <summary>
    /// value取值范围0-1，标识滑动杆的位置百分比
    /// </summary>
    public float _fillAmount;
    public float fillAmount
    {
        set {
            if (value >= 1)
                value = 1;
            else if (value < 0) { value = 0; }
            _fillAmount = value;
            OnValueChange();
        }
        get { return _fillAmount; }
    }

    private Vector3 startPos = new Vector3(0, -100, 0);
    private Vector3 endPos = new Vector3(0, 0, 0);

    //当NumValue的值改变时要执行的操作
    void OnValueChange() {
        // Maps the value linearly onto y from -100 to 0: 0.25 gives y = -75. x is always reset to
        // 0.
        float tarRatio = _fillAmount * 100;
        transform.localPosition = new Vector3(0, tarRatio - 100);
        if (onValueChange != null)
        { onValueChange(); }
    }
}
