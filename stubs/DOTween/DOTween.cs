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
            return Add(new TweenerCore<float>(getter, setter, endValue, duration, LerpFloat), null);
        }

        /// <summary>Tweens one axis of a Vector3 value; the other axes keep what the getter answers.</summary>
        public static Tweener ToAxis(DOGetter<Vector3> getter, DOSetter<Vector3> setter, float endValue, float duration, AxisConstraint axisConstraint = AxisConstraint.X)
        {
            DOGetter<float> axisGetter = () => GetAxis(getter(), axisConstraint);
            DOSetter<float> axisSetter = x => setter(SetAxis(getter(), axisConstraint, x));
            return Add(new TweenerCore<float>(axisGetter, axisSetter, endValue, duration, LerpFloat), null);
        }

        internal static T Add<T>(T tween, object target) where T : Tween
        {
            EnsureTicker();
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

        internal static float GetAxis(Vector3 v, AxisConstraint axis)
        {
            return axis == AxisConstraint.Y ? v.y : axis == AxisConstraint.Z ? v.z : v.x;
        }

        internal static Vector3 SetAxis(Vector3 v, AxisConstraint axis, float value)
        {
            if (axis == AxisConstraint.Y)
                v.y = value;
            else if (axis == AxisConstraint.Z)
                v.z = value;
            else
                v.x = value;
            return v;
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
