// Small working replacement for the DOTween tween library (DG.Tweening): the DOTween entry points
// and the hidden ticker that moves every tween each frame.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> sTweens = new List<Tween>();
        static DOTweenComponent sTicker;

        /// <summary>Creates the ticker object now rather than with the first tween.</summary>
        public static void Init()
        {
            EnsureTicker();
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(null, getter, setter, endValue, duration, LerpFloat);
        }

        /// <summary>Tweens one axis of a Vector3 value; the other axes keep what the getter answers.</summary>
        public static Tweener ToAxis(DOGetter<Vector3> getter, DOSetter<Vector3> setter, float endValue, float duration, AxisConstraint axisConstraint = AxisConstraint.X)
        {
            return ShortcutExtensions.AxisTween(null, getter, setter, axisConstraint, endValue, duration, false);
        }

        /// <summary>Starts a tween of the getter's value (read when the tween starts) to endValue; DOKill on target stops it.</summary>
        internal static Tweener Add<T>(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            EnsureTicker();
            Tweener tween = new TweenerCore<T>(getter, setter, endValue, duration, lerp);
            tween.mTarget = target;
            sTweens.Add(tween);
            return tween;
        }

        internal static int KillTarget(object target, bool complete)
        {
            int killed = 0;
            foreach (Tween tween in sTweens.ToArray())
            {
                if (tween.mIsActive && tween.mTarget == target)
                {
                    tween.Kill(complete);
                    killed++;
                }
            }
            return killed;
        }

        internal static void Tick(float deltaTime)
        {
            foreach (Tween tween in sTweens.ToArray())
            {
                try
                {
                    tween.Update(deltaTime);
                }
                catch (Exception e)
                {
                    // As DOTween's safe mode does: the failing tween stops, the others go on.
                    tween.Kill(false);
                    Debug.LogWarning("DOTween: a tween stopped after an error: " + e);
                }
            }
            sTweens.RemoveAll(t => !t.mIsActive);
        }

        internal static float LerpFloat(float a, float b, float t)
        {
            return a + (b - a) * t;
        }

        static void EnsureTicker()
        {
            if (sTicker != null)
                return;
            GameObject go = new GameObject("[DOTween]");
            UnityEngine.Object.DontDestroyOnLoad(go);
            sTicker = go.AddComponent<DOTweenComponent>();
        }
    }
}

namespace DG.Tweening.Core
{
    /// <summary>The hidden component that moves every tween once per frame.</summary>
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Tick(Time.deltaTime);
        }
    }
}
