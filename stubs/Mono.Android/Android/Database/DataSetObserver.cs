// Stand-in for Android.Database.DataSetObserver of Mono.Android: what an adapter calls when its
// items change (lists and spinners register one with their adapter).

namespace Android.Database
{
    public abstract class DataSetObserver : Java.Lang.Object
    {
        protected DataSetObserver()
        {
        }

        public virtual void OnChanged()
        {
        }

        public virtual void OnInvalidated()
        {
        }
    }
}
