// Small working replacement for the DOTween tween library (DG.Tweening): the settings and
// callbacks of a tween, and the shortcuts that tween a Transform or a UI element.
using System;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.mEase = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.mDelay = delay;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.mAutoKill = autoKillOnCompletion;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.mOnStart = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.mOnUpdate = action;
            return t;
        }

        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.mOnStepComplete = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.mOnComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Resumes a paused tween; nothing pauses one here, so a tween is already playing.</summary>
        public static T Play<T>(this T t) where T : Tween
        {
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vector3Tween(target, () => target.position, x => target.position = x, endValue, duration, false);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return AxisTween(target, () => target.position, x => target.position = x, AxisConstraint.X, endValue, duration, false);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector3Tween(target, () => target.localPosition, x => target.localPosition = x, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return AxisTween(target, () => target.localPosition, x => target.localPosition = x, AxisConstraint.X, endValue, duration, false);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return AxisTween(target, () => target.localPosition, x => target.localPosition = x, AxisConstraint.Y, endValue, duration, snapping);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector3Tween(target, () => target.localScale, x => target.localScale = x, endValue, duration, false);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>Turns to the end angles the short way: each axis moves by at most 180 degrees.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // mode is ignored, so every RotateMode takes the short way in this stub. In DOTween,
            // RotateMode.FastBeyond360 can turn by more than 360 degrees.
            Func<Vector3, Vector3, float, Vector3> lerp = (a, b, t) =>
                a + new Vector3(ShortAngle(b.x - a.x), ShortAngle(b.y - a.y), ShortAngle(b.z - a.z)) * t;
            return DOTween.Add(target, () => target.localEulerAngles, x => target.localEulerAngles = x, endValue, duration, lerp);
        }

        /// <summary>Stops every tween started on this target; with complete, they first jump to their end.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.KillTarget(target, complete);
        }

        static Tweener Vector3Tween(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration, bool snapping)
        {
            Func<Vector3, Vector3, float, Vector3> lerp = (a, b, t) =>
            {
                Vector3 v = a + (b - a) * t;
                return snapping ? new Vector3(Round(v.x), Round(v.y), Round(v.z)) : v;
            };
            return DOTween.Add(target, getter, setter, endValue, duration, lerp);
        }

        /// <summary>Tweens the X or the Y of a Vector3 value; the other axes keep what the getter answers.</summary>
        internal static Tweener AxisTween(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, AxisConstraint axis, float endValue, float duration, bool snapping)
        {
            Func<float, float, float, float> lerp = (a, b, t) =>
            {
                float v = DOTween.LerpFloat(a, b, t);
                return snapping ? Round(v) : v;
            };
            DOGetter<float> axisGetter = () => axis == AxisConstraint.Y ? getter().y : getter().x;
            DOSetter<float> axisSetter = x =>
            {
                Vector3 v = getter();
                if (axis == AxisConstraint.Y)
                    v.y = x;
                else
                    v.x = x;
                setter(v);
            };
            return DOTween.Add(target, axisGetter, axisSetter, endValue, duration, lerp);
        }

        static float Round(float v)
        {
            return (float)Math.Round(v);
        }

        static float ShortAngle(float degrees)
        {
            degrees %= 360f;
            if (degrees > 180f)
                degrees -= 360f;
            else if (degrees < -180f)
                degrees += 360f;
            return degrees;
        }
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return FadeTween(target, () => target.color, x => target.color = x, endValue, duration);
        }

        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            return FadeTween(target, () => target.color, x => target.color = x, endValue, duration);
        }

        public static Tweener DOValue(this Slider target, float endValue, float duration)
        {
            return DOTween.Add(target, () => target.value, x => target.value = x, endValue, duration, DOTween.LerpFloat);
        }

        /// <summary>Writes the new text over the old one, a character at a time; what is left of a longer old text shrinks alike.</summary>
        public static Tweener DOText(this Text target, string endValue, float duration)
        {
            Func<string, string, float, string> lerp = (a, b, t) =>
            {
                a = a ?? "";
                int shown = Math.Max(0, Math.Min(b.Length, (int)Math.Round(b.Length * t)));
                if (shown >= b.Length || shown >= a.Length)
                    return b.Substring(0, shown);
                int kept = a.Length > b.Length ? a.Length - (int)(a.Length * (float)shown / b.Length) : a.Length - shown;
                return b.Substring(0, shown) + a.Substring(shown, Math.Min(kept, a.Length - shown));
            };
            return DOTween.Add(target, () => target.text, x => target.text = x, endValue ?? "", duration, lerp);
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.Add(target, () => target.sizeDelta, x => target.sizeDelta = x, endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        static Tweener FadeTween(object target, DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            DOGetter<float> alphaGetter = () => getter().a;
            DOSetter<float> alphaSetter = x =>
            {
                Color c = getter();
                c.a = x;
                setter(c);
            };
            return DOTween.Add(target, alphaGetter, alphaSetter, endValue, duration, DOTween.LerpFloat);
        }
    }
}
