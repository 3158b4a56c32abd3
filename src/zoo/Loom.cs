/*
 * Delayed actions sit in one static list that every Loom instance shares; Update runs the due
 * ones, and the lock guards the list for callers on other threads.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace zoo
{
    /// <summary>
    /// Runs work on a background thread, and actions on the main thread after a delay in seconds.
    /// </summary>
    public class Loom : MonoBehaviour
    {
        private class DelayedAction
        {
            public Action action;
            public float time;
        }

        private static readonly List<DelayedAction> sDelayed = new List<DelayedAction>();

        public static void QueueOnMainThread(Action action, float delay)
        {
            lock (sDelayed)
            {
                // The due time is Time.time plus the delay, so a delay of 0 or less runs at the
                // next Update.
                sDelayed.Add(new DelayedAction { action = action, time = Time.time + delay });
            }
        }

        public static void RunAsync(Action action)
        {
            Thread thread = new Thread(() => action());
            // As a background thread, it does not keep the process alive.
            thread.IsBackground = true;
            thread.Start();
        }

        void Update()
        {
            List<DelayedAction> due;
            lock (sDelayed)
            {
                // Both filters read the same Time.time inside the lock, so exactly the found
                // actions are removed; they run after the lock is released, so other threads can
                // queue while they run.
                due = sDelayed.FindAll(d => d.time <= Time.time);
                sDelayed.RemoveAll(d => d.time <= Time.time);
            }
            foreach (DelayedAction d in due)
            {
                d.action();
            }
        }
    }
}
