using Android.App;

namespace Mobile.Common.Core
{
    /// <summary>
    /// A started service of the app, with the app's container and user; Created and Destroyed
    /// are its OnCreate and OnDestroy.
    /// </summary>
    public abstract class BaseService<T> : Service
    {
        protected BaseService()
        {
        }

        protected BaseApplication<T> App
        {
            get { return Application as BaseApplication<T>; }
        }

        public TService Resolve<TService>()
        {
            return App.Resolve<TService>();
        }

        public override void OnCreate()
        {
            base.OnCreate();
            Created();
        }

        public override void OnDestroy()
        {
            Destroyed();
            base.OnDestroy();
        }

        public virtual void Created()
        {
        }

        public virtual void Destroyed()
        {
        }
    }
}
