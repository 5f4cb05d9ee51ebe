// Stand-in for Android.Views.LayoutInflater of Mono.Android: builds the views of a layout. The
// platform's own list-item layouts (Android.Resource.Layout) are built here; the app's layouts
// come from the phone's inflater, Phone.Inflater.
using Android.App;
using Android.Content;
using Android.Widget;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        private readonly Context _context;

        protected LayoutInflater(Context context)
        {
            _context = context;
        }

        public Context Context
        {
            get { return _context; }
        }

        public static LayoutInflater From(Context context)
        {
            return new LayoutInflater(context);
        }

        public static LayoutInflater FromContext(Context context)
        {
            return From(context);
        }

        public View Inflate(int resource, ViewGroup root)
        {
            return Inflate(resource, root, root != null);
        }

        /// <summary>
        /// With attachToRoot the layout's view is added to root and root is returned; otherwise
        /// the layout's view is returned, root only telling it what it will sit in.
        /// </summary>
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = PlatformLayout(resource) ?? Phone.Inflater(_context, resource, root);
            if (attachToRoot && root != null)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        /// <summary>
        /// android.R.layout.simple_list_item_1, simple_list_item_single_choice and
        /// select_dialog_item: one text view with the id text1.
        /// </summary>
        private View PlatformLayout(int resource)
        {
            switch (resource)
            {
                case Resource.Layout.SimpleListItem1:
                case Resource.Layout.SimpleListItemSingleChoice:
                case Resource.Layout.SelectDialogItem:
                    return new TextView(_context) { Id = Resource.Id.Text1 };
                default:
                    return null;
            }
        }
    }
}
