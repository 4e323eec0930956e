// Stand-in for FairyGUI.Transition (FairyGUI UI library): a named animation of a component; it animates nothing, it takes its duration and calls back.
using System.Collections.Generic;

namespace FairyGUI
{
    public delegate void PlayCompleteCallback();

    public class Transition
    {
        private static readonly List<Transition> sPlaying = new List<Transition>();

        private PlayCompleteCallback mOnComplete;
        private float mLeft;
        private int mTimes;
        private float mDelay;

        public Transition(GComponent owner)
        {
            this.owner = owner;
            name = string.Empty;
        }

        public string name;
        /// <summary>Seconds one play lasts (the view's duration attribute).</summary>
        public float duration;
        public bool autoPlay;
        public GComponent owner { get; private set; }
        public bool playing { get; private set; }
        public float timeScale { get; set; } = 1;

        public void Play()
        {
            Play(1, 0, null);
        }

        public void Play(PlayCompleteCallback onComplete)
        {
            Play(1, 0, onComplete);
        }

        public void Play(int times, float delay, PlayCompleteCallback onComplete)
        {
            Stop(true, true);
            mTimes = times;
            mDelay = delay;
            mOnComplete = onComplete;
            mLeft = duration;
            playing = true;
            if (times != 0 && mDelay <= 0 && mLeft <= 0 && times > 0)
            {
                Complete();
                return;
            }
            sPlaying.Add(this);
        }

        public void PlayReverse()
        {
            Play();
        }

        public void PlayReverse(PlayCompleteCallback onComplete)
        {
            Play(onComplete);
        }

        public void Stop()
        {
            Stop(true, false);
        }

        public void Stop(bool setToComplete, bool processCallback)
        {
            if (!playing)
            {
                return;
            }
            playing = false;
            sPlaying.Remove(this);
            PlayCompleteCallback cb = mOnComplete;
            mOnComplete = null;
            if (processCallback && cb != null)
            {
                cb();
            }
        }

        private void Complete()
        {
            playing = false;
            sPlaying.Remove(this);
            PlayCompleteCallback cb = mOnComplete;
            mOnComplete = null;
            if (cb != null)
            {
                cb();
            }
        }

        /// <summary>Advances every playing transition by dt seconds (run by the stage each frame).</summary>
        internal static void Tick(float dt)
        {
            if (sPlaying.Count == 0)
            {
                return;
            }
            foreach (Transition t in sPlaying.ToArray())
            {
                if (!t.playing)
                {
                    continue;
                }
                float step = dt * t.timeScale;
                if (t.mDelay > 0)
                {
                    t.mDelay -= step;
                    if (t.mDelay > 0)
                    {
                        continue;
                    }
                    step = -t.mDelay;
                }
                t.mLeft -= step;
                if (t.mLeft > 0)
                {
                    continue;
                }
                if (t.mTimes > 0)
                {
                    t.mTimes--;
                }
                if (t.mTimes == 0)
                {
                    t.Complete();
                }
                else
                {
                    t.mLeft += t.duration > 0 ? t.duration : 1;
                }
            }
        }
    }
}
