using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mobile.Common.Util;

namespace Mobile.Common.Net
{
    /// <summary>
    /// Sends items to the back end one at a time while the phone is connected, and reports what
    /// happens through StatusUpdate.
    /// The events are the app's own, found by convention: the generic classes
    /// SyncFailedEvent`1 (ctor (string message, Exception exception)), SyncCompletedEvent`1 (no
    /// arguments) and SyncUpdateEvent`1 (ctor (string message)) declared in the assembly of T,
    /// closed over T. When the app declares no class of that name, that event is not raised.
    /// </summary>
    public abstract class NetworkAwareSyncService<T>
    {
        private static readonly object Gate = new object();
        private static readonly Dictionary<string, Type> EventTypes = new Dictionary<string, Type>();

        private readonly IConnectivityMonitor _connectivityMonitor;

        protected NetworkAwareSyncService(IConnectivityMonitor connectivityMonitor)
        {
            _connectivityMonitor = connectivityMonitor;
        }

        /// <summary>
        /// Raised with each failure, update and completion event.
        /// </summary>
        public event Action<object> StatusUpdate;

        /// <summary>
        /// Calls each for every item in order, with its index. An item whose call throws goes to
        /// HandleFailure and the next item follows. When the connection is lost before an item,
        /// an IOException stops the run.
        /// </summary>
        protected void Process(List<T> items, Action<T, int> each)
        {
            for (var index = 0; index < items.Count; index++)
            {
                if (_connectivityMonitor != null && !_connectivityMonitor.IsConnected())
                    throw new IOException("No network connection is available.");
                var item = items[index];
                try
                {
                    each(item, index);
                }
                catch (Exception e)
                {
                    HandleFailure(item, e);
                }
            }
        }

        /// <summary>
        /// Called for an item whose processing threw.
        /// </summary>
        protected abstract void HandleFailure(T item, Exception exception);

        protected void PublishFailureEvent(Exception exception, string message)
        {
            Raise("SyncFailedEvent", message, exception);
        }

        protected void PublishCompletedEvent()
        {
            Raise("SyncCompletedEvent");
        }

        protected void PublishUpdateEvent(string message)
        {
            Raise("SyncUpdateEvent", message);
        }

        private void Raise(string name, params object[] arguments)
        {
            var type = EventType(name);
            var handler = StatusUpdate;
            if (type == null || handler == null)
                return;
            handler(Activator.CreateInstance(type, arguments));
        }

        private static Type EventType(string name)
        {
            lock (Gate)
            {
                var key = name + ":" + typeof(T).AssemblyQualifiedName;
                Type type;
                if (!EventTypes.TryGetValue(key, out type))
                {
                    var definition = AppResources.LoadableTypes(typeof(T).Assembly)
                        .FirstOrDefault(t => t.IsGenericTypeDefinition && t.Name == name + "`1");
                    type = definition == null ? null : definition.MakeGenericType(typeof(T));
                    EventTypes[key] = type;
                }
                return type;
            }
        }
    }
}
