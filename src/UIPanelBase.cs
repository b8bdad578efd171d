/*
 * Base for UI panels: it holds the canvas layer ShowUIPanel parents the panel under, a one-time
 * downward shift for tall screens, a fade of the panel's Image and a slide tween. Subclasses
 * override ShowFun and CloseFun; ShowFun here only does the tall-screen shift, so an override that
 * skips base.ShowFun skips the shift too.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class UIPanelBase : MonoBehaviour
{
    public UITypes uiTypes = UITypes.FirstCanvas;
    /// <summary>
    /// Lets a cached panel be shown again without being shifted twice.
    /// </summary>
    private bool isOffY = false; //是否已经偏移过
    /// <summary>
    /// Static, so a change affects every panel shifted afterwards.
    /// </summary>
    public static float offsetYValue = 80; //Y轴的偏移值
    public TweenType tweenType;

    /// <summary>
    /// Kept as 0 to 255 and divided by 255 in FadeInOrOut for DOTween's 0 to 1 range.
    /// </summary>
    [Header("最终透明度")] [Range(0, 255)] public int alpha;
    public List<Transform> offsetYTran;

    public virtual void CloseFun() {
         
    }

    public virtual void ShowFun()
    {
        if (LoadDate.isHighScreen == true && isOffY == false)
        {
            foreach (var tran in offsetYTran)
            {
                var posV = tran.localPosition;
                posV.y -= offsetYValue;
                tran.localPosition = posV;
                // Set inside the loop, so a panel with an empty offsetYTran stays unmarked;
                // nothing moves in that case anyway.
                isOffY = true;
            }
        }
    }


    protected void FadeInOrOut(float dura = 0.5f, bool isFadeIn = true)
    {
        if (isFadeIn == true)
        {
            // Needs an Image on the panel's own GameObject; e.g. alpha 204 fades to 0.8.
            GetComponent<Image>().DOFade(alpha / 255.0f, 0.5f);
        }
        else
        {
            GetComponent<Image>().DOFade(0, 0.5f);
        }
    }

    /// <summary>
    /// 面板动画
    /// </summary>
    /// <param name="_transm"></param>
    /// <param name="_isShow">是否显示(true:显示/false:隐藏)</param>
    /// <param name="_dura">动画时间</param>
    public virtual Tweener TweenHideOrShow(Transform _transm, bool _isShow, float _dura = 1.0f, float _distance = 100,
        TweenType _tweenType = TweenType.up)
    {
        Tweener _tw = null;
        // up, the default, means "use the panel's own tweenType field".
        if (_tweenType == TweenType.up)
        {
            _tweenType = tweenType;
        }
        if (_isShow)
        {
            // Showing jumps the transform off by _distance and tweens back, e.g. up with distance
            // 100 from y 0 starts at y 100 and ends at 0.
            Vector3 initPos = _transm.localPosition;
            Vector3 offsetPos = initPos;
            switch (_tweenType)
            {
                case TweenType.down:
                    offsetPos.y -= _distance;
                    _transm.localPosition = offsetPos;
                    _tw = _transm.DOLocalMoveY(initPos.y, _dura);
                    break;
                case TweenType.left:
                    offsetPos.x -= _distance;
                    _transm.localPosition = offsetPos;
                    _tw = _transm.DOLocalMoveX(initPos.x, _dura);
                    break;
                case TweenType.right:
                    offsetPos.x += _distance;
                    _transm.localPosition = offsetPos;
                    _tw = _transm.DOLocalMoveX(initPos.x, _dura);
                    break;
                case TweenType.up:
                    offsetPos.y += _distance;
                    _transm.localPosition = offsetPos;
                    _tw = _transm.DOLocalMoveY(initPos.y, _dura);
                    break;
            }
        }
        else
        {
            // Hiding tweens outward from the current position and leaves the transform there, so a
            // later show takes that moved position as its target.
            Vector3 initPos = _transm.localPosition;
            Vector3 offsetPos = initPos;
            switch (_tweenType)
            {
                case TweenType.down:
                    offsetPos.y -= _distance;
                    _tw = _transm.DOLocalMoveY(offsetPos.y, _dura);
                    break;
                case TweenType.left:
                    offsetPos.x -= _distance;
                    _tw = _transm.DOLocalMoveX(offsetPos.x, _dura);
                    break;
                case TweenType.right:
                    offsetPos.x += _distance;
                    _tw = _transm.DOLocalMoveX(offsetPos.x, _dura);
                    break;
                case TweenType.up:
                    offsetPos.y += _distance;
                    _tw = _transm.DOLocalMoveY(offsetPos.y, _dura);
                    break;
            }
        }
        // Null only if _tweenType matches none of the four cases.
        return _tw;
    }
}
