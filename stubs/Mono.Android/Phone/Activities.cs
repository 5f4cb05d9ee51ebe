// The phone stand-in (stand-in only, no Mono.Android counterpart): the app's activities and
// services as Android runs them. Plugged into Phone.ActivityStarting, ActivityFinishing,
// ServiceStarting and ServiceStopping; each start, finish or stop is done as UI work once the
// app's current code has returned, as on Android.
// - Starting an activity creates it (its Title the [Activity] Label, its Intent the one given) and
//   runs OnCreate, OnStart, OnResume through Instrumentation; the one below is paused first and
//   stopped after. An activity of launch mode SingleTask or SingleInstance that is already running,
//   or one started with ActivityFlags.ClearTop, or a SingleTop one (mode or flag) already on top,
//   gets the intent through OnNewIntent instead (SingleTask and ClearTop finish the activities
//   above it; SingleInstance brings it to the top).
// - Finish destroys the activity (OnPause, OnStop, OnDestroy) and resumes the one below, which gets
//   OnActivityResult first when it started the finished one for a result.
// - An intent with no component is a system screen the phone does not have: ActionRequestEnable
//   turns Bluetooth on and answers Ok; any other answers Canceled. Both are noted on the screen.
// - StartService creates the service once (OnCreate) and calls OnStartCommand for each start, on
//   the UI thread, or, for an IntentService, on a worker thread, one start after the other (its
//   OnHandleIntent runs there, as on Android); StopService and StopSelf call OnDestroy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.Content.PM;

namespace PhoneStandIn
{
    public sealed class Activities
    {
        private enum State
        {
            Created,
            Started,
            Resumed,
            Paused,
            Stopped,
            Destroyed
        }

        private readonly Instrumentation _instrumentation = new Instrumentation();
        private readonly List<Activity> _stack = new List<Activity>();
        private readonly Dictionary<Activity, State> _states = new Dictionary<Activity, State>();
        private readonly Dictionary<Activity, KeyValuePair<Activity, int>> _launches = new Dictionary<Activity, KeyValuePair<Activity, int>>();
        private readonly Dictionary<Activity, List<Action>> _pendingResults = new Dictionary<Activity, List<Action>>();
        private readonly Dictionary<Type, Service> _services = new Dictionary<Type, Service>();
        private readonly Dictionary<Type, Task> _workers = new Dictionary<Type, Task>();
        private readonly Func<string, string> _text;
        private readonly Action<string> _note;
        private int _startId;

        /// <summary>
        /// text: resolves an attribute's "@string/x"; note: a line for the screen.
        /// </summary>
        public Activities(Func<string, string> text, Action<string> note)
        {
            _text = text;
            _note = note;
        }

        /// <summary>
        /// The activity on top (the one the user sees), or null when none is left.
        /// </summary>
        public Activity Top
        {
            get { return _stack.LastOrDefault(); }
        }

        /// <summary>
        /// The activities, bottom first.
        /// </summary>
        public IList<Activity> Stack
        {
            get { return _stack.ToList(); }
        }

        /// <summary>
        /// The services running now, by type.
        /// </summary>
        public IDictionary<Type, Service> Services
        {
            get { return new Dictionary<Type, Service>(_services); }
        }

        public Instrumentation Instrumentation
        {
            get { return _instrumentation; }
        }

        internal void PlugIn()
        {
            Phone.ActivityStarting = (context, intent, requestCode) => Phone.Post(() => Start(context, intent, requestCode));
            Phone.ActivityFinishing = activity => Phone.Post(() => Finish(activity));
            Phone.ServiceStarting = (context, intent) => Phone.Post(() => RunService(intent));
            Phone.ServiceStopping = (context, intent) => Phone.Post(() => StopService(intent));
        }

        // --- activities ------------------------------------------------------------------------

        internal void Start(Context from, Intent intent, int requestCode)
        {
            var starter = from as Activity;
            var type = intent.ComponentType;
            if (type == null)
            {
                SystemScreen(starter, intent, requestCode);
                return;
            }
            if (!typeof(Activity).IsAssignableFrom(type))
            {
                _note("StartActivity: " + type.FullName + " is no activity; nothing started");
                return;
            }
            var attribute = type.GetCustomAttribute<ActivityAttribute>(false);
            var mode = attribute == null ? LaunchMode.Multiple : attribute.LaunchMode;
            var singleTop = mode == LaunchMode.SingleTop || (intent.Flags & ActivityFlags.SingleTop) != 0;
            var clearTop = (intent.Flags & ActivityFlags.ClearTop) != 0;
            var existing = _stack.LastOrDefault(a => a.GetType() == type);
            if (existing != null && (mode == LaunchMode.SingleTask || mode == LaunchMode.SingleInstance || clearTop || (singleTop && existing == Top)))
            {
                Reuse(existing, intent, mode == LaunchMode.SingleTask || clearTop);
                return;
            }
            Create(type, attribute, intent, starter, requestCode);
        }

        private void Create(Type type, ActivityAttribute attribute, Intent intent, Activity starter, int requestCode)
        {
            var activity = (Activity)New(type);
            activity.Intent = intent;
            if (activity.Title == null && attribute != null && attribute.Label != null)
                activity.Title = _text(attribute.Label);
            var previous = Top;
            Pause(previous);
            _stack.Add(activity);
            _states[activity] = State.Created;
            _launches[activity] = new KeyValuePair<Activity, int>(starter, requestCode);
            _instrumentation.CallActivityOnCreate(activity, null);
            if (!activity.IsFinishing && _stack.Contains(activity))
            {
                StartIfStopped(activity);
                Resume(activity);
            }
            if (previous != null && previous != Top)
                Stop(previous);
        }

        private void Reuse(Activity existing, Intent intent, bool clearAbove)
        {
            var top = Top;
            if (existing == top)
            {
                Pause(existing);
                _instrumentation.CallActivityOnNewIntent(existing, intent);
                Resume(existing);
                return;
            }
            Pause(top);
            if (clearAbove)
            {
                for (var i = _stack.Count - 1; _stack[i] != existing; i--)
                    Destroy(_stack[i]);
            }
            else
            {
                _stack.Remove(existing);
                _stack.Add(existing);
            }
            _instrumentation.CallActivityOnNewIntent(existing, intent);
            StartIfStopped(existing);
            Resume(existing);
            if (_stack.Contains(top))
                Stop(top);
        }

        internal void Finish(Activity activity)
        {
            if (!_stack.Contains(activity))
                return;
            var wasTop = activity == Top;
            Pause(activity);
            _stack.Remove(activity);
            KeyValuePair<Activity, int> launch;
            if (_launches.TryGetValue(activity, out launch) && launch.Key != null && launch.Value >= 0 && _stack.Contains(launch.Key))
            {
                var starter = launch.Key;
                var result = activity.ResultCode;
                var data = activity.ResultData;
                PendingResult(starter, () => _instrumentation.CallActivityOnActivityResult(starter, launch.Value, result, data));
            }
            if (wasTop && Top != null)
            {
                StartIfStopped(Top);
                Resume(Top);
            }
            Destroy(activity);
            if (_stack.Count == 0)
                _note("the app has no activity left: it has closed");
        }

        private void SystemScreen(Activity starter, Intent intent, int requestCode)
        {
            var result = Result.Canceled;
            if (intent.Action == BluetoothAdapter.ActionRequestEnable && Phone.BluetoothAdapter != null)
            {
                Phone.BluetoothAdapter.Enable();
                result = Result.Ok;
                _note("system prompt " + intent.Action + ": the user turned Bluetooth on");
            }
            else
            {
                _note("the app asked for a system screen the phone does not have (" + (intent.Action ?? "no action") + "); it answered Canceled");
            }
            if (starter == null || requestCode < 0 || !_stack.Contains(starter))
                return;
            var wasTop = starter == Top;
            Pause(starter);
            _instrumentation.CallActivityOnActivityResult(starter, requestCode, result, null);
            if (wasTop)
                Resume(starter);
        }

        private void PendingResult(Activity starter, Action deliver)
        {
            List<Action> results;
            if (!_pendingResults.TryGetValue(starter, out results))
                _pendingResults[starter] = results = new List<Action>();
            results.Add(deliver);
        }

        private void Pause(Activity activity)
        {
            if (activity != null && StateOf(activity) == State.Resumed)
            {
                _states[activity] = State.Paused;
                _instrumentation.CallActivityOnPause(activity);
            }
        }

        private void Stop(Activity activity)
        {
            Pause(activity);
            var state = StateOf(activity);
            if (state == State.Paused || state == State.Started)
            {
                _states[activity] = State.Stopped;
                _instrumentation.CallActivityOnStop(activity);
            }
        }

        private void StartIfStopped(Activity activity)
        {
            var state = StateOf(activity);
            if (state == State.Created || state == State.Stopped)
            {
                _states[activity] = State.Started;
                _instrumentation.CallActivityOnStart(activity);
            }
        }

        private void Resume(Activity activity)
        {
            List<Action> results;
            if (_pendingResults.TryGetValue(activity, out results))
            {
                _pendingResults.Remove(activity);
                foreach (var deliver in results)
                    deliver();
            }
            var state = StateOf(activity);
            if (state == State.Started || state == State.Paused)
            {
                _states[activity] = State.Resumed;
                _instrumentation.CallActivityOnResume(activity);
            }
        }

        private void Destroy(Activity activity)
        {
            _stack.Remove(activity);
            if (!activity.IsFinishing)
                activity.Finish();
            Stop(activity);
            if (StateOf(activity) != State.Destroyed)
            {
                _states[activity] = State.Destroyed;
                _instrumentation.CallActivityOnDestroy(activity);
            }
            _launches.Remove(activity);
            _pendingResults.Remove(activity);
        }

        private State StateOf(Activity activity)
        {
            State state;
            return _states.TryGetValue(activity, out state) ? state : State.Destroyed;
        }

        // --- services --------------------------------------------------------------------------

        internal void RunService(Intent intent)
        {
            var type = intent.ComponentType;
            if (type == null || !typeof(Service).IsAssignableFrom(type))
            {
                _note("StartService: " + (type == null ? intent.Action ?? "an intent" : type.FullName) + " names no service of the app; nothing started");
                return;
            }
            Service service;
            if (!_services.TryGetValue(type, out service))
            {
                service = (Service)New(type);
                _services[type] = service;
                service.OnCreate();
            }
            var startId = ++_startId;
            if (!(service is IntentService))
            {
                service.OnStartCommand(intent, 0, startId);
                return;
            }
            // As on Android, an IntentService handles its intents one after the other on a worker
            // thread of its own (here a chain of thread-pool tasks), not on the UI thread.
            Task previous;
            _workers.TryGetValue(type, out previous);
            _workers[type] = (previous ?? Task.CompletedTask).ContinueWith(done =>
            {
                try
                {
                    service.OnStartCommand(intent, 0, startId);
                }
                catch (Exception e)
                {
                    Phone.Post(() => ExceptionDispatchInfo.Capture(e).Throw());
                }
            }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.Default);
        }

        internal void StopService(Intent intent)
        {
            Service service;
            if (intent.ComponentType == null || !_services.TryGetValue(intent.ComponentType, out service))
                return;
            _services.Remove(intent.ComponentType);
            service.OnDestroy();
        }

        // --- helpers ---------------------------------------------------------------------------

        /// <summary>
        /// A new instance through the parameterless constructor (public or not), or the
        /// (IntPtr, JniHandleOwnership) one that Xamarin classes declare for Android.
        /// </summary>
        internal static object New(Type type)
        {
            try
            {
                var plain = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (plain != null)
                    return plain.Invoke(null);
                var jni = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                    new[] { typeof(IntPtr), typeof(Android.Runtime.JniHandleOwnership) }, null);
                if (jni == null)
                    throw new MissingMethodException(type.FullName + " has no parameterless constructor and no (IntPtr, JniHandleOwnership) one");
                var handle = Android.Runtime.JNIEnv.StartCreateInstance(type, "()V");
                return jni.Invoke(new object[] { handle, Android.Runtime.JniHandleOwnership.TransferLocalRef });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
