// The phone stand-in (stand-in only, no Mono.Android counterpart): the phone's UI thread and how
// the phone waits for the app to finish what a user action started. The thread that drives the
// phone is its UI thread: while it acts it has the phone's SynchronizationContext, so awaits,
// TaskScheduler.FromCurrentSynchronizationContext() continuations and async void methods come back
// to it through Phone.Post. Work the app starts from the UI thread (Task.Run,
// Task.Factory.StartNew, ThreadPool.QueueUserWorkItem, new Thread, continuations) carries the UI
// thread's execution context, in which the phone keeps a marker (an AsyncLocal): a thread running
// marked work is the app's, and counts as working unless it waits in a DeviceLink's Read. Settle
// runs the queued UI work until the app is quiet: no UI work left, no async void method of the app
// running, no thread of the app working, no thread-pool work item waiting to start (for at most
// 2 s), no task the phone was asked to track, no device link busy (see DeviceLink), and all of
// that for a short quiet time, so that work just started has time to show up. What is still busy
// at the timeout (an await or a thread that waits for good) is not waited for again.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Android.App;

namespace PhoneStandIn
{
    public sealed class UiThread
    {
        private static readonly AsyncLocal<object> AppWork = new AsyncLocal<object>(AppWorkChanged);
        private static readonly object Marker = new object();
        private static int _appThreads;
        private static int _idleAppThreads;

        private readonly PhoneSynchronizationContext _context;
        private readonly List<Task> _tracked = new List<Task>();
        private readonly List<Func<string>> _busyChecks = new List<Func<string>>();
        private readonly ManualResetEventSlim _posted = new ManualResetEventSlim(false);
        private readonly Stopwatch _pendingSince = new Stopwatch();
        private int _asyncOperations;
        private int _stuckOperations;
        private int _stuckThreads;
        private int _uiThreadId = -1;

        public UiThread()
        {
            _context = new PhoneSynchronizationContext(this);
            Timeout = TimeSpan.FromSeconds(30);
            QuietTime = TimeSpan.FromMilliseconds(50);
        }

        /// <summary>
        /// How long Settle waits for the app to become quiet. Default 30 s.
        /// </summary>
        public TimeSpan Timeout { get; set; }

        /// <summary>
        /// How long the app must stay quiet before Settle returns. Default 50 ms.
        /// </summary>
        public TimeSpan QuietTime { get; set; }

        /// <summary>
        /// The async void methods of the app that have started and not yet finished.
        /// </summary>
        public int AsyncOperations
        {
            get { return Volatile.Read(ref _asyncOperations); }
        }

        /// <summary>
        /// The threads running work the app started, less those waiting in a DeviceLink's Read.
        /// </summary>
        public static int WorkingAppThreads
        {
            get { return Volatile.Read(ref _appThreads) - Volatile.Read(ref _idleAppThreads); }
        }

        public SynchronizationContext Context
        {
            get { return _context; }
        }

        internal bool OnUiThread
        {
            get { return Thread.CurrentThread.ManagedThreadId == Volatile.Read(ref _uiThreadId); }
        }

        /// <summary>
        /// Makes the calling thread the UI thread until the result is disposed.
        /// </summary>
        public IDisposable Enter()
        {
            var previous = SynchronizationContext.Current;
            var previousId = _uiThreadId;
            var previousWork = AppWork.Value;
            SynchronizationContext.SetSynchronizationContext(_context);
            Volatile.Write(ref _uiThreadId, Thread.CurrentThread.ManagedThreadId);
            AppWork.Value = Marker;
            return new Leaver(() =>
            {
                AppWork.Value = previousWork;
                Volatile.Write(ref _uiThreadId, previousId);
                SynchronizationContext.SetSynchronizationContext(previous);
            });
        }

        /// <summary>
        /// Counts the threads that run with the marker in their execution context (it changes when
        /// a thread starts or ends a piece of work).
        /// </summary>
        private static void AppWorkChanged(AsyncLocalValueChangedArgs<object> change)
        {
            if (!change.ThreadContextChanged)
                return;
            if (change.PreviousValue == null && change.CurrentValue != null)
                Interlocked.Increment(ref _appThreads);
            else if (change.PreviousValue != null && change.CurrentValue == null)
                Interlocked.Decrement(ref _appThreads);
        }

        /// <summary>
        /// Called by a thread about to wait for a device: while it waits it does not count as
        /// working. True when it was counted (then call EndIdle after).
        /// </summary>
        internal static bool BeginIdle()
        {
            if (AppWork.Value == null)
                return false;
            Interlocked.Increment(ref _idleAppThreads);
            return true;
        }

        internal static void EndIdle()
        {
            Interlocked.Decrement(ref _idleAppThreads);
        }

        /// <summary>
        /// Settle also waits for this task (work the phone cannot see by itself).
        /// </summary>
        public void Track(Task task)
        {
            lock (_tracked)
                _tracked.Add(task);
        }

        /// <summary>
        /// Settle also waits while the check gives a reason (null when idle).
        /// </summary>
        public void AddBusyCheck(Func<string> check)
        {
            lock (_busyChecks)
                _busyChecks.Add(check);
        }

        /// <summary>
        /// Runs the queued UI work until the app is quiet (see the top of this file). Exceptions
        /// thrown by the work go to crashed, and the work goes on. False when the app was still
        /// busy at the timeout; busy then says with what.
        /// </summary>
        public bool Settle(Action<Exception> crashed, out string busy)
        {
            var clock = Stopwatch.StartNew();
            var quietSince = TimeSpan.MinValue;
            var devicesBusySince = TimeSpan.MinValue;
            while (true)
            {
                // While a device's reader handles what it read (on its own thread, as the app's
                // handlers run there), the UI work waits, unless the reader seems stuck.
                var devices = DeviceBusy();
                if (devices == null)
                    devicesBusySince = TimeSpan.MinValue;
                else if (devicesBusySince == TimeSpan.MinValue)
                    devicesBusySince = clock.Elapsed;
                if (devices == null || clock.Elapsed - devicesBusySince > TimeSpan.FromMilliseconds(500))
                    RunWork(crashed);
                busy = devices ?? Busy();
                if (busy != null)
                {
                    quietSince = TimeSpan.MinValue;
                }
                else if (quietSince == TimeSpan.MinValue)
                {
                    quietSince = clock.Elapsed;
                }
                else if (clock.Elapsed - quietSince >= QuietTime)
                {
                    RunWork(crashed);
                    return true;
                }
                if (clock.Elapsed > Timeout)
                {
                    _stuckOperations = AsyncOperations;
                    _stuckThreads = WorkingAppThreads;
                    return false;
                }
                _posted.Wait(2);
                _posted.Reset();
            }
        }

        /// <summary>
        /// Keeps running the UI work as it comes for the given time.
        /// </summary>
        public void Run(TimeSpan time, Action<Exception> crashed)
        {
            var clock = Stopwatch.StartNew();
            while (clock.Elapsed < time)
            {
                if (DeviceBusy() == null)
                    RunWork(crashed);
                _posted.Wait(5);
                _posted.Reset();
            }
        }

        private static void RunWork(Action<Exception> crashed)
        {
            while (true)
            {
                try
                {
                    Phone.RunPendingUiWork();
                    return;
                }
                catch (Exception e)
                {
                    crashed(e);
                }
            }
        }

        private string Busy()
        {
            var operations = AsyncOperations;
            _stuckOperations = Math.Min(_stuckOperations, operations);
            if (operations > _stuckOperations)
                return (operations - _stuckOperations) + " async method(s) of the app still running";
            var threads = WorkingAppThreads;
            _stuckThreads = Math.Min(_stuckThreads, threads);
            if (threads > _stuckThreads)
                return (threads - _stuckThreads) + " thread(s) of the app still working";
            lock (_tracked)
            {
                _tracked.RemoveAll(t => t.IsCompleted);
                if (_tracked.Count > 0)
                    return _tracked.Count + " tracked task(s) still running";
            }
            if (ThreadPool.PendingWorkItemCount == 0)
            {
                _pendingSince.Reset();
                return null;
            }
            _pendingSince.Start();
            if (_pendingSince.Elapsed < TimeSpan.FromSeconds(2))
                return ThreadPool.PendingWorkItemCount + " thread-pool work item(s) waiting to start";
            return null;
        }

        private string DeviceBusy()
        {
            lock (_busyChecks)
            {
                foreach (var check in _busyChecks)
                {
                    var reason = check();
                    if (reason != null)
                        return reason;
                }
            }
            return null;
        }

        internal void Posted(SendOrPostCallback work, object state)
        {
            Phone.Post(() => work(state));
            _posted.Set();
        }

        internal void OperationStarted()
        {
            Interlocked.Increment(ref _asyncOperations);
        }

        internal void OperationCompleted()
        {
            Interlocked.Decrement(ref _asyncOperations);
            _posted.Set();
        }

        private sealed class Leaver : IDisposable
        {
            private Action _leave;

            public Leaver(Action leave)
            {
                _leave = leave;
            }

            public void Dispose()
            {
                var leave = Interlocked.Exchange(ref _leave, null);
                if (leave != null)
                    leave();
            }
        }
    }

    /// <summary>
    /// The UI thread's SynchronizationContext: posted work joins the phone's UI work; Send from
    /// another thread waits until the UI thread has done it.
    /// </summary>
    public sealed class PhoneSynchronizationContext : SynchronizationContext
    {
        private readonly UiThread _ui;

        internal PhoneSynchronizationContext(UiThread ui)
        {
            _ui = ui;
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            _ui.Posted(d, state);
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (_ui.OnUiThread)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim(false))
            {
                Exception failure = null;
                _ui.Posted(s =>
                {
                    try
                    {
                        d(s);
                    }
                    catch (Exception e)
                    {
                        failure = e;
                    }
                    finally
                    {
                        done.Set();
                    }
                }, state);
                done.Wait();
                if (failure != null)
                    throw new System.Reflection.TargetInvocationException(failure);
            }
        }

        public override void OperationStarted()
        {
            _ui.OperationStarted();
        }

        public override void OperationCompleted()
        {
            _ui.OperationCompleted();
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }
    }
}
