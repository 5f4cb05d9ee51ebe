using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Android.App;
using Android.Runtime;
using Mobile.Common.Net;

namespace Mobile.Common.Core
{
    /// <summary>
    /// The app's application object: the signed-in user, values kept for the session by their
    /// type, an event bus, and the dependency container (Resolve), which the app's own
    /// Application class supplies.
    /// </summary>
    public abstract class BaseApplication<T> : Application
    {
        private readonly object _gate = new object();
        private readonly Dictionary<Type, object> _values = new Dictionary<Type, object>();
        private readonly List<object> _subscribers = new List<object>();

        protected BaseApplication()
        {
        }

        protected BaseApplication(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The signed-in user; the default value when nobody is signed in.
        /// </summary>
        public T User { get; set; }

        /// <summary>
        /// A service from the app's dependency container.
        /// </summary>
        public abstract TService Resolve<TService>();

        /// <summary>
        /// Starts the session of a user who has just signed in.
        /// </summary>
        public virtual void InitialiseFor(T user)
        {
            User = user;
        }

        /// <summary>
        /// Whether a user is signed in.
        /// </summary>
        public virtual bool Initialised()
        {
            return !EqualityComparer<T>.Default.Equals(User, default(T));
        }

        /// <summary>
        /// Ends the session: forgets the user and the values kept for the session.
        /// </summary>
        public virtual void Logout()
        {
            User = default(T);
            ClearCache();
        }

        /// <summary>
        /// Starts the session of the user found in an imported database.
        /// </summary>
        public virtual void UpdateAfterImport(T user)
        {
            User = user;
        }

        public virtual bool IsNetworkAvailable()
        {
            return new ConnectivityMonitor().IsConnected();
        }

        // --- values kept by type -----------------------------------------------------------

        public void Put<TValue>(TValue value)
        {
            Put(value, typeof(TValue));
        }

        /// <summary>
        /// Keeps value under the key type, replacing what was kept there.
        /// </summary>
        public void Put(object value, Type key)
        {
            lock (_gate)
                _values[key] = value;
        }

        /// <summary>
        /// The value kept under TValue, or TValue's default when there is none.
        /// </summary>
        public TValue Get<TValue>()
        {
            return Get(default(TValue));
        }

        public TValue Get<TValue>(TValue defaultValue)
        {
            object value;
            lock (_gate)
            {
                if (!_values.TryGetValue(typeof(TValue), out value) || value == null)
                    return defaultValue;
            }
            return (TValue)value;
        }

        public void Remove<TValue>()
        {
            lock (_gate)
                _values.Remove(typeof(TValue));
        }

        public void ClearCache()
        {
            lock (_gate)
                _values.Clear();
        }

        // --- events ------------------------------------------------------------------------

        /// <summary>
        /// From now on the subscriber's public OnEvent(TEvent) methods get every published event
        /// whose type fits TEvent.
        /// </summary>
        public void Register(object subscriber)
        {
            lock (_gate)
            {
                if (!_subscribers.Contains(subscriber))
                    _subscribers.Add(subscriber);
            }
        }

        public void Unregister(object subscriber)
        {
            lock (_gate)
                _subscribers.Remove(subscriber);
        }

        /// <summary>
        /// Delivers the event at once, on the caller's thread, to each registered subscriber's
        /// fitting OnEvent methods; a subscriber unregistered meanwhile gets nothing. An exception
        /// thrown by a subscriber reaches the publisher.
        /// </summary>
        public void Publish(object evt)
        {
            if (evt == null)
                return;
            object[] subscribers;
            lock (_gate)
                subscribers = _subscribers.ToArray();
            foreach (var subscriber in subscribers)
            {
                foreach (var handler in HandlersOf(subscriber.GetType(), evt.GetType()))
                {
                    lock (_gate)
                    {
                        if (!_subscribers.Contains(subscriber))
                            break;
                    }
                    try
                    {
                        handler.Invoke(subscriber, new[] { evt });
                    }
                    catch (TargetInvocationException e)
                    {
                        ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
                    }
                }
            }
        }

        private static IEnumerable<MethodInfo> HandlersOf(Type subscriberType, Type eventType)
        {
            return subscriberType.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.Name == "OnEvent" && !m.IsGenericMethodDefinition)
                .Where(m =>
                {
                    var parameters = m.GetParameters();
                    return parameters.Length == 1 && parameters[0].ParameterType.IsAssignableFrom(eventType);
                })
                .ToList();
        }
    }
}
