using System;
using System.Collections.Generic;
using UnityEngine;

namespace Common.Base
{
    /// <summary>
    /// Calls callbacks after a delay, once or repeatedly, as the frames pass (against
    /// Time.realtimeSinceStartup). Timers may be added and removed from any thread; they fire on the
    /// frame loop.
    /// </summary>
    public class TimerManager : MonoSingleton<TimerManager>
    {
        private class Timer
        {
            public uint Id;
            public uint Delay;
            public uint Interval;
            public Action Handler;
            /// <summary>
            /// Set on the first frame after the timer was added; below 0 until then.
            /// </summary>
            public float FireTime = -1;
        }

        private static readonly object mLock = new object();
        private static List<Timer> mTimers = new List<Timer>();
        private static uint mLastId = 0;

        /// <summary>
        /// Calls handler delay ms from now, then every interval ms, or only once when interval is 0.
        /// Returns the timer's id (never 0), for DelTimer.
        /// </summary>
        public static uint AddTimer(uint delay, uint interval, Action handler)
        {
            uint id;
            lock (mLock)
            {
                id = ++mLastId;
                mTimers.Add(new Timer { Id = id, Delay = delay, Interval = interval, Handler = handler });
            }
            GetInstance();
            return id;
        }

        /// <summary>
        /// AddTimer for a handler with an argument.
        /// </summary>
        public static uint AddTimer<T>(uint delay, uint interval, Action<T> handler, T arg)
        {
            return AddTimer(delay, interval, () => handler(arg));
        }

        public static void DelTimer(uint id)
        {
            lock (mLock)
            {
                mTimers.RemoveAll(t => t.Id == id);
            }
        }

        /// <summary>
        /// Removes every timer.
        /// </summary>
        public static void Clear()
        {
            lock (mLock)
            {
                mTimers.Clear();
            }
        }

        /// <summary>
        /// Seconds as HH:MM:SS; days fold into the hours.
        /// </summary>
        public static string FormatTimeBySecond(long second)
        {
            if (second < 0)
            {
                second = 0;
            }
            return string.Format("{0:D2}:{1:D2}:{2:D2}", second / 3600, second / 60 % 60, second % 60);
        }

        void Update()
        {
            float now = Time.realtimeSinceStartup;
            List<Timer> due = new List<Timer>();
            lock (mLock)
            {
                for (int i = 0; i < mTimers.Count; i++)
                {
                    Timer timer = mTimers[i];
                    if (timer.FireTime < 0)
                    {
                        timer.FireTime = now + timer.Delay / 1000f;
                    }
                    if (now >= timer.FireTime)
                    {
                        due.Add(timer);
                    }
                }
            }
            for (int i = 0; i < due.Count; i++)
            {
                Timer timer = due[i];
                lock (mLock)
                {
                    // An earlier callback of this frame may have removed it.
                    if (!mTimers.Contains(timer))
                    {
                        continue;
                    }
                    if (timer.Interval == 0)
                    {
                        mTimers.Remove(timer);
                    }
                    else
                    {
                        timer.FireTime += timer.Interval / 1000f;
                    }
                }
                timer.Handler();
            }
        }
    }
}
