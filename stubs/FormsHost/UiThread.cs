// Stand-in for the phone's Xamarin.Forms platform (see README.md): the one UI thread on which the
// app is created and every command and await continuation runs.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace FormsHost
{
    public class AppCrashedException : Exception
    {
        public AppCrashedException(Exception inner) : base("the app crashed", inner)
        {
        }
    }

    class UiThread : SynchronizationContext
    {
        static readonly TimeSpan restLimit = TimeSpan.FromSeconds(60);

        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly Thread thread;
        int handlers;
        Action whenIdle;
        Exception crash;

        /// <summary>Dialogs that are open; a handler that waits on one does not keep the app busy.</summary>
        public int OpenDialogs;

        public UiThread()
        {
            thread = new Thread(loop) { IsBackground = true, Name = "FormsHost UI" };
            thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == thread;

        public override void Post(SendOrPostCallback callback, object state)
        {
            // After Stop, work that still arrives is dropped, as it is when a phone's app has ended.
            try
            {
                queue.Add(() => callback(state));
            }
            catch (InvalidOperationException)
            {
            }
        }

        public override void Send(SendOrPostCallback callback, object state)
        {
            if (IsCurrent)
            {
                callback(state);
                return;
            }
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                queue.Add(() => { try { callback(state); } finally { done.Set(); } });
                done.Wait();
            }
        }

        public override SynchronizationContext CreateCopy() => this;

        // An async void handler of the app starts and ends through these two.
        public override void OperationStarted() => Interlocked.Increment(ref handlers);

        public override void OperationCompleted() => Interlocked.Decrement(ref handlers);

        /// <summary>
        /// Runs work on the UI thread, waits until nothing is queued and no handler runs but one
        /// that waits on a dialog, and returns what report gives then, on the UI thread.
        /// </summary>
        public T RunUntilIdle<T>(Action work, Func<T> report)
        {
            T result = default(T);
            using (ManualResetEventSlim idle = new ManualResetEventSlim())
            {
                queue.Add(() =>
                {
                    whenIdle = () =>
                    {
                        if (crash == null)
                            result = report();
                        idle.Set();
                    };
                    work();
                });
                if (!idle.Wait(restLimit))
                    throw new TimeoutException("the app did not come to rest within " + restLimit);
            }
            if (crash != null)
                throw new AppCrashedException(crash);
            return result;
        }

        public void Stop() => queue.CompleteAdding();

        void loop()
        {
            SetSynchronizationContext(this);
            while (true)
            {
                if (!queue.TryTake(out Action work))
                {
                    if (whenIdle != null && (crash != null || Volatile.Read(ref handlers) <= OpenDialogs))
                    {
                        Action idle = whenIdle;
                        whenIdle = null;
                        idle();
                        continue;
                    }
                    try
                    {
                        work = queue.Take();
                    }
                    catch (InvalidOperationException)
                    {
                        return;
                    }
                }
                try
                {
                    work();
                }
                catch (Exception e)
                {
                    crash = crash ?? e;
                }
            }
        }
    }
}
