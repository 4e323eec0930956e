// Stand-in for FairyGUI's tweens (FairyGUI UI library): GTween/GTweener move numbers over the UI's frames and call OnUpdate/OnComplete.
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    public delegate void GTweenCallback();
    public delegate void GTweenCallback1(GTweener tweener);

    public class TweenValue
    {
        public float x;
        public float y;

        public Vector2 vec2 { get { return new Vector2(x, y); } }
    }

    public static class GTween
    {
        public static GTweener To(float startValue, float endValue, float duration)
        {
            return GTweener.Start(new float[] { startValue, 0 }, new float[] { endValue, 0 }, duration);
        }

        public static GTweener To(Vector2 startValue, Vector2 endValue, float duration)
        {
            return GTweener.Start(new float[] { startValue.x, startValue.y }, new float[] { endValue.x, endValue.y }, duration);
        }

        public static void Kill(object target)
        {
            foreach (GTweener t in GTweener.sActive.ToArray())
            {
                if (t.target == target)
                {
                    t.Kill(false);
                }
            }
        }
    }

    public class GTweener
    {
        internal static readonly List<GTweener> sActive = new List<GTweener>();

        private float[] mStart;
        private float[] mEnd;
        private float mDuration;
        private float mElapsed;
        private float mDelay;
        private GTweenCallback mOnComplete;
        private GTweenCallback1 mOnComplete1;
        private GTweenCallback1 mOnUpdate;

        public TweenValue value { get; private set; }
        public object target { get; private set; }
        public bool completed { get; private set; }
        public float duration { get { return mDuration; } }

        internal static GTweener Start(float[] start, float[] end, float duration)
        {
            GTweener t = new GTweener();
            t.mStart = start;
            t.mEnd = end;
            t.mDuration = duration;
            t.value = new TweenValue { x = start[0], y = start[1] };
            sActive.Add(t);
            return t;
        }

        public GTweener SetDelay(float value)
        {
            mDelay = value;
            return this;
        }

        public GTweener SetTarget(object value)
        {
            target = value;
            return this;
        }

        public GTweener OnUpdate(GTweenCallback1 callback)
        {
            mOnUpdate = callback;
            return this;
        }

        public GTweener OnComplete(GTweenCallback callback)
        {
            mOnComplete = callback;
            return this;
        }

        public GTweener OnComplete(GTweenCallback1 callback)
        {
            mOnComplete1 = callback;
            return this;
        }

        /// <summary>Stops; with complete, jumps to the end and calls OnComplete.</summary>
        public void Kill(bool complete = false)
        {
            if (completed)
            {
                return;
            }
            sActive.Remove(this);
            if (complete)
            {
                Finish();
            }
            else
            {
                completed = true;
            }
        }

        private void Finish()
        {
            completed = true;
            SetValue(1);
            if (mOnUpdate != null)
            {
                mOnUpdate(this);
            }
            if (mOnComplete1 != null)
            {
                mOnComplete1(this);
            }
            if (mOnComplete != null)
            {
                mOnComplete();
            }
        }

        private void SetValue(float r)
        {
            value.x = mStart[0] + (mEnd[0] - mStart[0]) * r;
            value.y = mStart[1] + (mEnd[1] - mStart[1]) * r;
        }

        internal static void Tick(float dt)
        {
            if (sActive.Count == 0)
            {
                return;
            }
            foreach (GTweener t in sActive.ToArray())
            {
                if (t.completed)
                {
                    continue;
                }
                if (t.mDelay > 0)
                {
                    t.mDelay -= dt;
                    continue;
                }
                t.mElapsed += dt;
                if (t.mElapsed >= t.mDuration)
                {
                    sActive.Remove(t);
                    t.Finish();
                    continue;
                }
                t.SetValue(t.mElapsed / t.mDuration);
                if (t.mOnUpdate != null)
                {
                    t.mOnUpdate(t);
                }
            }
        }
    }
}
