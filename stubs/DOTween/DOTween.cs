// Stand-in for DOTween (DG.Tweening), the tweening library, in the engine stand-in's plain form: a
// tween sets its end value at once and is complete, so a completion callback runs when it is given;
// From() leaves the value where it was (the tween runs from the end value back to it), and an even
// number of yoyo loops ends on the start value.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);
    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo, Incremental }

    public class Tween
    {
        internal Action backToStart;
    }

    public class Tweener : Tween { }

    public class Sequence : Tween
    {
        public Sequence Append(Tween tween) { return this; }

        public Sequence AppendInterval(float interval) { return this; }
    }

    public static class DOTween
    {
        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) { return Run(getter, setter, endValue); }

        public static Tweener To(DOGetter<Vector4> getter, DOSetter<Vector4> setter, Vector4 endValue, float duration) { return Run(getter, setter, endValue); }

        public static Sequence Sequence() { return new Sequence(); }

        internal static Tweener Run<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue)
        {
            T start = getter();
            setter(endValue);
            return new Tweener { backToStart = () => setter(start) };
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration) { return DOScale(target, Vector3.one * endValue, duration); }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Run(() => target.localScale, v => target.localScale = v, endValue);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.Run(() => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            action();
            return tween;
        }

        public static T SetLoops<T>(this T tween, int loops, LoopType loopType) where T : Tween
        {
            if (loopType == LoopType.Yoyo && loops % 2 == 0) tween.backToStart?.Invoke();
            return tween;
        }

        public static T From<T>(this T tween) where T : Tween
        {
            tween.backToStart?.Invoke();
            return tween;
        }
    }
}
