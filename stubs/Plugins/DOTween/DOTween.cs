// Stand-in for DOTween (DG.Tweening tween engine): DOTween.To tweens advance with the engine's frames (Time.deltaTime) on the engine's per-frame hook and call OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening.Plugins.Options
{
    public interface IPlugOptions
    {
    }

    public struct NoOptions : IPlugOptions
    {
    }

    public struct FloatOptions : IPlugOptions
    {
    }

    public struct VectorOptions : IPlugOptions
    {
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public abstract class ABSSequentiable
    {
    }

    // A tween of one value: reads the start with the getter when it starts (after its delay), then sets
    // the eased value every frame until the duration has passed.
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct, IPlugOptions
    {
        private readonly DOGetter<T1> mGetter;
        private readonly DOSetter<T1> mSetter;
        private readonly T2 mEndValue;
        private readonly Func<T1, T2, float, T1> mLerp;
        private T1 mStartValue;

        internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration, Func<T1, T2, float, T1> lerp)
        {
            mGetter = getter;
            mSetter = setter;
            mEndValue = endValue;
            mLerp = lerp;
            this.duration = duration;
        }

        internal override void Begin()
        {
            mStartValue = mGetter();
        }

        internal override void Apply(float easedPosition)
        {
            mSetter(mLerp(mStartValue, mEndValue, easedPosition));
        }
    }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Unset,
        Linear,
        InQuad,
        OutQuad,
        InOutQuad,
    }

    public abstract class Tween : ABSSequentiable
    {
        internal float duration;
        internal float delay;
        internal Ease ease = Ease.OutQuad;
        internal bool isIndependentUpdate;
        internal TweenCallback onComplete;
        internal bool started;
        internal bool completed;
        internal bool killed;
        private float mElapsed;
        private float mDelayElapsed;

        internal abstract void Begin();

        internal abstract void Apply(float easedPosition);

        // Moves the tween on by dt seconds; true when it is done and can leave the runner.
        internal bool Step(float dt)
        {
            if (killed)
            {
                return true;
            }
            if (mDelayElapsed < delay)
            {
                mDelayElapsed += dt;
                if (mDelayElapsed < delay)
                {
                    return false;
                }
                dt = mDelayElapsed - delay;
            }
            if (!started)
            {
                started = true;
                Begin();
            }
            mElapsed += dt;
            float p = duration <= 0f ? 1f : Math.Min(mElapsed / duration, 1f);
            Apply(Evaluate(ease, p));
            if (killed)
            {
                return true;
            }
            if (p >= 1f)
            {
                Complete();
                return true;
            }
            return false;
        }

        internal void Complete()
        {
            if (completed)
            {
                return;
            }
            completed = true;
            killed = true;
            if (onComplete != null)
            {
                onComplete();
            }
        }

        // Jumps to the end value and completes.
        internal void GotoEnd()
        {
            if (!started)
            {
                started = true;
                Begin();
            }
            Apply(1f);
            Complete();
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InQuad:
                    return t * t;
                case Ease.InOutQuad:
                    return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
                default:
                    return t * (2f - t);
            }
        }
    }

    public abstract class Tweener : Tween
    {
    }

    public class DOTween
    {
        public static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return DOTweenRunner.Add(new TweenerCore<Vector2, Vector2, VectorOptions>(getter, setter, endValue, duration,
                (a, b, t) => new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t)));
        }

        public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return DOTweenRunner.Add(new TweenerCore<int, int, NoOptions>(getter, setter, endValue, duration,
                (a, b, t) => (int)Math.Round(a + (b - a) * (double)t)));
        }

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return DOTweenRunner.Add(new TweenerCore<float, float, FloatOptions>(getter, setter, endValue, duration,
                (a, b, t) => a + (b - a) * t));
        }
    }

    public static class TweenExtensions
    {
        public static bool IsComplete(this Tween t)
        {
            return t != null && t.completed;
        }

        // Stops the tween; with complete it first jumps to the end and calls OnComplete.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed)
            {
                return;
            }
            if (complete)
            {
                t.GotoEnd();
            }
            t.killed = true;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        // Time runs at one rate in the stand-in, so an independent update changes nothing.
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    // Moves the tweens once a frame, on the engine's per-frame hook (hooked on first use).
    internal static class DOTweenRunner
    {
        private static readonly List<Tween> mTweens = new List<Tween>();
        private static bool mHooked;

        internal static T Add<T>(T tween) where T : Tween
        {
            if (!mHooked)
            {
                mHooked = true;
                EngineHost.OnFrame += Update;
            }
            mTweens.Add(tween);
            return tween;
        }

        private static void Update()
        {
            float dt = Time.deltaTime;
            foreach (Tween t in mTweens.ToArray())
            {
                bool done;
                try
                {
                    done = t.Step(dt);
                }
                catch (Exception e)
                {
                    Debug.LogError("DOTween: " + e);
                    t.killed = true;
                    done = true;
                }
                if (done)
                {
                    mTweens.Remove(t);
                }
            }
        }
    }
}
