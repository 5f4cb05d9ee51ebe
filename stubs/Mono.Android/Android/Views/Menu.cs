// Stand-in for Android.Views.IMenu, Android.Views.IMenuItem and Android.Views.MenuInflater of
// Mono.Android: an options menu is the phone's (it makes the IMenu), and MenuInflater fills it
// from a menu resource through the phone's Phone.MenuInflater.
using Android.App;
using Android.Content;
using Android.Runtime;

namespace Android.Views
{
    public interface IMenu : IJavaObject
    {
        IMenuItem Add(int groupId, int itemId, int order, string title);

        IMenuItem FindItem(int id);

        IMenuItem GetItem(int index);

        int Size();
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }

        bool IsVisible { get; }

        IMenuItem SetVisible(bool visible);
    }

    public class MenuInflater : Java.Lang.Object
    {
        private readonly Context _context;

        public MenuInflater(Context context)
        {
            _context = context;
        }

        public virtual void Inflate(int menuRes, IMenu menu)
        {
            Phone.MenuInflater(_context, menuRes, menu);
        }
    }
}
