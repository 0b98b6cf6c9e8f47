// Small working replacement for the DOTween tween library (DG.Tweening): the tween types, their
// timing (delay, duration, ease) and callbacks.
using System;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>The ease curves the game uses; Unset falls back to DOTween's default, OutQuad.</summary>
    public enum Ease
    {
        Unset,
        Linear,
        InQuad,
        OutQuad,
        InCubic,
        OutCubic,
        InQuint,
        OutQuint,
        InCirc,
        InOutCirc,
        OutBack,
        InOutBack,
    }

    public enum AxisConstraint
    {
        X = 2,
        Y = 4,
    }

    public enum RotateMode
    {
        /// <summary>Turns the shortest way, never more than 180 degrees on an axis.</summary>
        Fast,
    }

    /// <summary>
    /// A running tween. It waits its delay, reads its start value, then moves to its end value over
    /// its duration as DOTween's ticker calls Update each frame, and calls OnComplete at the end.
    /// </summary>
    public abstract class Tween
    {
        internal object mTarget;
        internal float mDuration;
        internal float mDelay;
        internal Ease mEase = Ease.OutQuad;
        internal bool mAutoKill = true;
        internal bool mIsActive = true;
        internal TweenCallback mOnStart;
        internal TweenCallback mOnUpdate;
        internal TweenCallback mOnStepComplete;
        internal TweenCallback mOnComplete;

        float mDelayElapsed;
        float mElapsed;
        bool mStarted;
        bool mCompleted;

        /// <summary>Reads the start value from the target.</summary>
        internal abstract void Startup();

        /// <summary>Sets the target to the value at the eased position (0 start, 1 end).</summary>
        internal abstract void Apply(float eased);

        internal void Update(float deltaTime)
        {
            if (!mIsActive || mCompleted)
                return;
            UnityEngine.Object unityTarget = mTarget as UnityEngine.Object;
            if ((object)unityTarget != null && unityTarget == null)
            {
                // The target was destroyed: the tween dies with it.
                Kill(false);
                return;
            }
            if (mDelayElapsed < mDelay)
            {
                mDelayElapsed += deltaTime;
                if (mDelayElapsed < mDelay)
                    return;
                deltaTime = mDelayElapsed - mDelay;
            }
            StartIfNeeded();
            mElapsed += deltaTime;
            float position = mDuration > 0 ? Math.Min(mElapsed / mDuration, 1f) : 1f;
            Apply(Evaluate(mEase, position));
            if (mOnUpdate != null)
                mOnUpdate();
            if (mIsActive && position >= 1f)
                Finish();
        }

        internal void Kill(bool complete)
        {
            if (!mIsActive)
                return;
            if (complete && !mCompleted)
            {
                StartIfNeeded();
                Apply(1f);
                Finish();
            }
            mIsActive = false;
        }

        void StartIfNeeded()
        {
            if (mStarted)
                return;
            mStarted = true;
            Startup();
            if (mOnStart != null)
                mOnStart();
        }

        void Finish()
        {
            mCompleted = true;
            if (mOnStepComplete != null)
                mOnStepComplete();
            if (mOnComplete != null)
                mOnComplete();
            if (mAutoKill)
                mIsActive = false;
        }

        static float Evaluate(Ease ease, float t)
        {
            const float back = 1.70158f;
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InQuad:
                    return t * t;
                case Ease.InCubic:
                    return t * t * t;
                case Ease.OutCubic:
                    return 1f - (float)Math.Pow(1f - t, 3);
                case Ease.InQuint:
                    return (float)Math.Pow(t, 5);
                case Ease.OutQuint:
                    return 1f - (float)Math.Pow(1f - t, 5);
                case Ease.InCirc:
                    return 1f - (float)Math.Sqrt(1f - t * t);
                case Ease.InOutCirc:
                    return t < 0.5f
                        ? (1f - (float)Math.Sqrt(1f - 4f * t * t)) / 2f
                        : ((float)Math.Sqrt(1f - (2f - 2f * t) * (2f - 2f * t)) + 1f) / 2f;
                case Ease.OutBack:
                    return 1f + (back + 1f) * (t - 1f) * (t - 1f) * (t - 1f) + back * (t - 1f) * (t - 1f);
                case Ease.InOutBack:
                    const float back2 = back * 1.525f;
                    return t < 0.5f
                        ? (2f * t) * (2f * t) * ((back2 + 1f) * 2f * t - back2) / 2f
                        : ((2f * t - 2f) * (2f * t - 2f) * ((back2 + 1f) * (2f * t - 2f) + back2) + 2f) / 2f;
                default:
                    // OutQuad, DOTween's default ease (also used for Unset).
                    return 1f - (1f - t) * (1f - t);
            }
        }
    }

    public abstract class Tweener : Tween
    {
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>A tweener of one value of type T, between the getter's value at start and the end value.</summary>
    internal sealed class TweenerCore<T> : Tweener
    {
        readonly DOGetter<T> mGetter;
        readonly DOSetter<T> mSetter;
        readonly T mEndValue;
        readonly Func<T, T, float, T> mLerp;
        T mStartValue;

        public TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            mGetter = getter;
            mSetter = setter;
            mEndValue = endValue;
            mDuration = duration;
            mLerp = lerp;
        }

        internal override void Startup()
        {
            mStartValue = mGetter();
        }

        internal override void Apply(float eased)
        {
            mSetter(mLerp(mStartValue, mEndValue, eased));
        }
    }
}
