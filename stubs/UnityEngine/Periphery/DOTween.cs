// Stand-in for DOTween (DG.Tweening): linear tweens and sequences driven once a frame by the engine's frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// DOTween's LoopType also has Incremental, which this stub lacks.
    /// </summary>
    public enum LoopType { Restart, Yoyo }

    /// <summary>A tween or sequence: plays from creation, ends after its full duration, then calls OnComplete.</summary>
    public abstract class Tween
    {
        internal TweenCallback onComplete;
        internal bool isPlaying = true;
        internal float elapsed;

        /// <summary>Seconds until the end, loops included (infinity for endless loops).</summary>
        internal abstract float FullDuration { get; }

        /// <summary>False once an object it moves has been destroyed.</summary>
        internal abstract bool TargetAlive { get; }

        /// <summary>True when it animates <paramref name="target"/>.</summary>
        internal virtual bool Moves(UnityEngine.Object target) => false;

        /// <summary>Puts the animated values where they are <paramref name="time"/> seconds after the start.</summary>
        internal abstract void Goto(float time);
    }

    /// <summary>Moves one value from where it is when the tween starts to an end value.</summary>
    public abstract class Tweener : Tween
    {
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;

        internal override float FullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;
    }

    internal sealed class TweenerCore<T> : Tweener
    {
        readonly UnityEngine.Object target;
        readonly Func<T> getter;
        readonly Action<T> setter;
        readonly T endValue;
        readonly Func<T, T, float, T> lerp;
        T startValue;
        bool started;

        internal TweenerCore(UnityEngine.Object target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
            if (duration <= 0) setter(endValue); // a zero duration applies at once
        }

        internal override bool TargetAlive => target != null;

        internal override bool Moves(UnityEngine.Object target) => this.target == target;

        internal override void Goto(float time)
        {
            if (!started)
            {
                startValue = getter();
                started = true;
            }
            int loop;
            float position;
            if (time >= FullDuration)
            {
                loop = Math.Max(loops, 1) - 1;
                position = 1;
            }
            else
            {
                loop = (int)(time / duration);
                position = (time - loop * duration) / duration;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) position = 1 - position;
            // Values always move linearly here, while DOTween's default ease is OutQuad, so
            // positions partway through differ from the real library.
            setter(lerp(startValue, endValue, position));
        }
    }

    /// <summary>Tweens played one after another; each one's start value is read when its turn comes.</summary>
    public sealed class Sequence : Tween
    {
        readonly List<(float start, Tween tween)> items = new List<(float, Tween)>();
        float duration;

        internal override float FullDuration => duration;

        internal override bool TargetAlive => items.TrueForAll(item => item.tween.TargetAlive);

        public Sequence Append(Tween tween)
        {
            DOTween.active.Remove(tween);
            items.Add((duration, tween));
            duration += tween.FullDuration;
            return this;
        }

        internal override void Goto(float time)
        {
            foreach (var (start, tween) in items)
                if (time >= start) tween.Goto(Math.Min(time - start, tween.FullDuration));
        }
    }

    public static partial class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();

        public static Sequence Sequence() => Add(new Sequence());

        internal static T Add<T>(T tween) where T : Tween
        {
            active.Add(tween);
            return tween;
        }

        /// <summary>Advances every playing tween by the frame's scaled time; the engine's frame calls it once a frame.</summary>
        public static void ManualUpdate(float deltaTime, float unscaledDeltaTime)
        {
            // Every active tween advances here, and unscaledDeltaTime is ignored; DOTween's
            // ManualUpdate moves only tweens set to UpdateType.Manual, and uses the unscaled time
            // for tweens set to independent update.
            foreach (Tween tween in active.ToArray())
            {
                if (!active.Contains(tween)) continue;
                if (!tween.TargetAlive)
                {
                    active.Remove(tween);
                    continue;
                }
                if (!tween.isPlaying) continue;
                tween.elapsed += deltaTime;
                tween.Goto(Math.Min(tween.elapsed, tween.FullDuration));
                if (tween.elapsed >= tween.FullDuration)
                {
                    active.Remove(tween);
                    tween.onComplete?.Invoke();
                }
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }

        /// <summary>Plays the tween <paramref name="loops"/> times (-1: endlessly, never completing).</summary>
        public static Tweener SetLoops(this Tweener tween, int loops, LoopType loopType = LoopType.Restart)
        {
            // Only a Tweener takes loops in this stub; DOTween's SetLoops also applies to a
            // Sequence.
            tween.loops = loops;
            tween.loopType = loopType;
            return tween;
        }

        public static T Play<T>(this T tween) where T : Tween
        {
            tween.isPlaying = true;
            return tween;
        }

        public static T Pause<T>(this T tween) where T : Tween
        {
            tween.isPlaying = false;
            return tween;
        }
    }

    /// <summary>
    /// DOKill here has no complete argument, unlike DOTween's DOKill(bool complete = false).
    /// </summary>
    public static class ShortcutExtensions
    {
        /// <summary>Stops every tween that animates <paramref name="target"/>, without completing it; returns how many.</summary>
        public static int DOKill(this Component target) =>
            DOTween.active.RemoveAll(tween => tween.Moves(target));

        static Tweener Float(UnityEngine.Object target, Func<float> getter, Action<float> setter, float endValue, float duration) =>
            DOTween.Add(new TweenerCore<float>(target, getter, setter, endValue, duration, Mathf.LerpUnclamped));

        static Tweener Vector(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration) =>
            DOTween.Add(new TweenerCore<Vector3>(target, getter, setter, endValue, duration,
                (a, b, t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t)));

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) =>
            Float(target, () => target.localPosition.x, x => { Vector3 p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, duration);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            Float(target, () => target.localPosition.y, y => { Vector3 p = target.localPosition; p.y = y; target.localPosition = p; }, endValue, duration);

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            Vector(target, () => target.position, p => target.position = p, endValue, duration);

        public static Tweener DOMoveY(this Transform target, float endValue, float duration) =>
            Float(target, () => target.position.y, y => { Vector3 p = target.position; p.y = y; target.position = p; }, endValue, duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            Vector(target, () => target.localScale, s => target.localScale = s, endValue, duration);

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration) =>
            Vector(target, () => target.sizeDelta, s => target.sizeDelta = s, endValue, duration);

        /// <summary>Fades the alpha of an Image or Text.</summary>
        public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
            Float(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration);
    }
}
