using Android.App;

namespace Mobile.Common.Core
{
    /// <summary>
    /// A service of the app that handles each intent it is started with (OnHandleIntent, on the
    /// thread the platform gives it) and then stops; it publishes what happens on the app's event
    /// bus.
    /// </summary>
    public abstract class BaseIntentService<T> : IntentService
    {
        protected BaseIntentService()
        {
        }

        protected BaseApplication<T> App
        {
            get { return Application as BaseApplication<T>; }
        }

        public T User
        {
            get { return App.User; }
        }

        public TService Resolve<TService>()
        {
            return App.Resolve<TService>();
        }

        /// <summary>
        /// Sends the event to the subscribers registered with the application.
        /// </summary>
        public void Publish(object evt)
        {
            App.Publish(evt);
        }

        public override void OnCreate()
        {
            base.OnCreate();
            Created();
        }

        public virtual void Created()
        {
        }
    }
}
