// Stand-in for Android.App.ActionBar of Mono.Android: the bar at the top of an activity, with its
// title.
namespace Android.App
{
    public abstract class ActionBar : Java.Lang.Object
    {
        protected ActionBar()
        {
        }

        public abstract string Title { get; set; }
    }
}
