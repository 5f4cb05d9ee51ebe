// Stand-in for Android.App.Service, Android.App.IntentService, StartCommandFlags and
// StartCommandResult of Mono.Android: the phone creates a service for StartService and calls
// OnCreate, OnStartCommand and, when it stops, OnDestroy. An IntentService handles each intent in
// OnStartCommand, on the caller's thread, then stops itself.
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    public enum StartCommandFlags
    {
        Redelivery = 1,
        Retry = 2
    }

    public enum StartCommandResult
    {
        StickyCompatibility = 0,
        Sticky = 1,
        NotSticky = 2,
        RedeliverIntent = 3
    }

    public abstract class Service : ContextWrapper
    {
        protected Service()
            : base((Context)null)
        {
        }

        protected Service(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public Application Application
        {
            get { return Phone.CurrentApplication; }
        }

        public abstract IBinder OnBind(Intent intent);

        public virtual void OnCreate()
        {
        }

        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            return StartCommandResult.Sticky;
        }

        public virtual void OnDestroy()
        {
        }

        public void StopSelf()
        {
            StopService(new Intent(this, GetType()));
        }
    }

    public abstract class IntentService : Service
    {
        protected IntentService()
        {
        }

        protected IntentService(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// name is the worker thread's; the intents are handled on the caller's thread here.
        /// </summary>
        protected IntentService(string name)
        {
        }

        public override IBinder OnBind(Intent intent)
        {
            return null;
        }

        /// <summary>
        /// Handles the intent at once, then stops the service.
        /// </summary>
        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            OnHandleIntent(intent);
            StopSelf();
            return StartCommandResult.NotSticky;
        }

        protected abstract void OnHandleIntent(Intent intent);
    }
}
