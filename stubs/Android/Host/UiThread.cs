// Stand-in for the Android host: the UI thread (a SynchronizationContext that queues posts and tracks async void operations).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;

namespace AndroidHost
{
    public sealed class UiThread : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback, object)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
        readonly Thread thread;
        int pending;
        int operations;
        public Action<Exception> Crashed;

        public UiThread()
        {
            thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == thread;

        void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var (callback, state) in queue.GetConsumingEnumerable())
            {
                try
                {
                    callback(state);
                }
                catch (Exception e)
                {
                    // The exception goes to Crashed and the loop keeps running; on Android, an
                    // uncaught exception on the main thread ends the process.
                    Crashed?.Invoke(e);
                }
                finally
                {
                    Interlocked.Decrement(ref pending);
                }
            }
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            Interlocked.Increment(ref pending);
            queue.Add((d, state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsCurrent)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                Exception error = null;
                Post(_ => { try { d(state); } catch (Exception e) { error = e; } finally { done.Set(); } }, null);
                done.Wait();
                if (error != null) throw error;
            }
        }

        public override SynchronizationContext CreateCopy() => this;
        public override void OperationStarted() => Interlocked.Increment(ref operations);
        public override void OperationCompleted() => Interlocked.Decrement(ref operations);

        public void Post(Action action) => Post(_ => action(), null);
        public void Invoke(Action action) => Send(_ => action(), null);

        /// <summary>Waits until no post is queued and no async void operation is outstanding, or the time is up.</summary>
        public bool WaitIdle(TimeSpan limit)
        {
            var watch = Stopwatch.StartNew();
            var quiet = 0;
            while (watch.Elapsed < limit)
            {
                if (Volatile.Read(ref pending) == 0 && Volatile.Read(ref operations) <= 0)
                {
                    if (++quiet >= 3) return true;
                }
                else
                {
                    quiet = 0;
                }
                Thread.Sleep(15);
            }
            return false;
        }
    }
}
