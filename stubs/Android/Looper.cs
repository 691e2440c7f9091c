// Stands in for Android.OS.Looper, the main thread's message loop (and its Handler's Post and
// PostDelayed). Work posted to it runs on the thread that prepared it, one item at a time, in the
// order it falls due; its SynchronizationContext posts to it, so an await on the main thread comes
// back to the main thread.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Android.OS
{
    /// <summary>
    /// The host prepares the loop on its main thread and then runs it with Loop(); a test runs it
    /// with RunUntil().
    /// </summary>
    public static class Looper
    {
        private static readonly object _lock = new object();
        private static readonly Stopwatch _clock = Stopwatch.StartNew();
        /// <summary>
        /// Ordered by due time; items due at the same time keep the order they were posted in.
        /// </summary>
        private static readonly List<KeyValuePair<long, Action>> _queue = new List<KeyValuePair<long, Action>>();
        private static Thread _mainThread;

        /// <summary>
        /// Makes the calling thread the main thread and installs the loop's SynchronizationContext on it.
        /// </summary>
        public static void PrepareMainLooper()
        {
            _mainThread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(new MainLoopSynchronizationContext());
        }

        internal static bool IsMainThread => Thread.CurrentThread == _mainThread;

        public static void Post(Action action)
        {
            PostDelayed(action, 0);
        }

        public static void PostDelayed(Action action, long delayMillis)
        {
            lock (_lock)
            {
                long due = _clock.ElapsedMilliseconds + delayMillis;
                int i = _queue.Count;
                while (i > 0 && _queue[i - 1].Key > due)
                    i--;
                _queue.Insert(i, new KeyValuePair<long, Action>(due, action));
                Monitor.PulseAll(_lock);
            }
        }

        /// <summary>
        /// Runs the loop forever, as Android's main thread does. An exception from posted work ends
        /// it, as it ends an Android app.
        /// </summary>
        public static void Loop()
        {
            CheckMainThread();
            while (true)
                RunNext(long.MaxValue);
        }

        /// <summary>
        /// Runs posted work until the condition holds (true) or the timeout passes (false). The
        /// condition is checked before each item and at least every 50 ms, since other threads may
        /// meet it too.
        /// </summary>
        public static bool RunUntil(Func<bool> condition, TimeSpan timeout)
        {
            CheckMainThread();
            long deadline = _clock.ElapsedMilliseconds + (long)timeout.TotalMilliseconds;
            while (!condition())
            {
                long left = deadline - _clock.ElapsedMilliseconds;
                if (left <= 0)
                    return false;
                RunNext(Math.Min(left, 50));
            }
            return true;
        }

        private static void CheckMainThread()
        {
            if (!IsMainThread)
                throw new InvalidOperationException("Call Looper.PrepareMainLooper() on this thread first.");
        }

        /// <summary>
        /// Runs the first item that is due, waiting at most maxWaitMillis for one.
        /// </summary>
        private static void RunNext(long maxWaitMillis)
        {
            Action action;
            lock (_lock)
            {
                long stop = maxWaitMillis == long.MaxValue ? long.MaxValue : _clock.ElapsedMilliseconds + maxWaitMillis;
                while (true)
                {
                    long now = _clock.ElapsedMilliseconds;
                    if (_queue.Count > 0 && _queue[0].Key <= now)
                    {
                        action = _queue[0].Value;
                        _queue.RemoveAt(0);
                        break;
                    }
                    if (now >= stop)
                        return;
                    long wait = Math.Min(stop - now, _queue.Count > 0 ? _queue[0].Key - now : long.MaxValue);
                    Monitor.Wait(_lock, (int)Math.Min(wait, int.MaxValue));
                }
            }
            action();
        }

        private sealed class MainLoopSynchronizationContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state)
            {
                Looper.Post(() => d(state));
            }

            /// <summary>
            /// Off the main thread, waits until the main loop has run the callback.
            /// </summary>
            public override void Send(SendOrPostCallback d, object state)
            {
                if (IsMainThread)
                {
                    d(state);
                    return;
                }
                using (var done = new ManualResetEventSlim())
                {
                    Looper.Post(() => { try { d(state); } finally { done.Set(); } });
                    done.Wait();
                }
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }
    }
}
