using System;
using System.IO;
using System.Xml;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Mobile.Common.Core;
using Mobile.Common.Util;
using Fragment = Android.Support.V4.App.Fragment;

namespace Mobile.Common
{
    /// <summary>
    /// A part of a screen. Its view is the layout named after its class (see AppResources) under
    /// a header, which holds the search field and the views added with AddHeaderView, with the
    /// floating action button and its overlay below; CreateChildViews then sets the layout's views
    /// up. A menu named after the class is its options menu. It offers the app's container, user
    /// and session values, navigation through its activity, and the app's standard dialogs.
    /// </summary>
    public abstract class BaseFragment<T> : Fragment
    {
        /// <summary>
        /// android.R.style.Theme_DeviceDefault_Light_Dialog_Alert.
        /// </summary>
        private const int DeviceDefaultLightDialogAlertTheme = Android.Resource.Style.ThemeDeviceDefaultLightDialogAlert;

        private LinearLayout _header;
        private View _content;
        private ImageView _fab;
        private FrameLayout _overlay;
        private bool _childViewsCreated;
        private bool _resumedCalled;

        protected BaseFragment()
            : this(false)
        {
        }

        /// <summary>
        /// retainInstance: keep the fragment when its activity is made again.
        /// </summary>
        protected BaseFragment(bool retainInstance)
        {
            RetainInstance = retainInstance;
        }

        /// <summary>
        /// The host activity, or null when the fragment is not in a FragmentHostActivity.
        /// </summary>
        public new FragmentHostActivity<T> Activity
        {
            get { return base.Activity as FragmentHostActivity<T>; }
        }

        public BaseApplication<T> App
        {
            get { return Application.Context as BaseApplication<T>; }
        }

        public T User
        {
            get { return App.User; }
        }

        public TService Resolve<TService>()
        {
            return App.Resolve<TService>();
        }

        protected BuildVersionCodes AndroidVersion
        {
            get { return Build.VERSION.SdkInt; }
        }

        /// <summary>
        /// The theme of the app's dialogs from Android N on.
        /// </summary>
        protected int DialogTheme
        {
            get { return DeviceDefaultLightDialogAlertTheme; }
        }

        // --- lifecycle -------------------------------------------------------------------

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetHasOptionsMenu(AppResources.MenuFor(GetType()) != 0);
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);
            var menuId = AppResources.MenuFor(GetType());
            if (menuId != 0)
                inflater.Inflate(menuId, menu);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var context = base.Activity;
            var root = new LinearLayout(context) { Orientation = Orientation.Vertical };
            _header = new LinearLayout(context) { Id = Mobile.Common.Resource.Id.screen_header_content, Orientation = Orientation.Vertical };
            var layout = AppResources.LayoutFor(GetType());
            _content = layout != 0 ? inflater.Inflate(layout, root, false) : new FrameLayout(context);
            _fab = new ImageView(context) { Id = Mobile.Common.Resource.Id.fabbutton, Visibility = ViewStates.Gone };
            _fab.Click += (sender, e) => OnFabClicked();
            _overlay = new FrameLayout(context) { Id = Mobile.Common.Resource.Id.fab_overlay, Visibility = ViewStates.Gone };
            root.AddView(_header);
            root.AddView(_content);
            root.AddView(_fab);
            root.AddView(_overlay);
            _childViewsCreated = false;
            return root;
        }

        /// <summary>
        /// Sets the views up, unless the activity is only passing this fragment while going back
        /// over several (then BuildPendingViews does it if the fragment is the one kept).
        /// </summary>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            var host = base.Activity as BaseActivity<T>;
            if (host == null || !host.Unwinding)
                CreateChildViewsOnce(savedInstanceState);
        }

        public override void OnResume()
        {
            base.OnResume();
            if (!_childViewsCreated)
                return;
            _resumedCalled = true;
            Resumed();
        }

        public override void OnPause()
        {
            if (_resumedCalled)
            {
                _resumedCalled = false;
                Paused();
            }
            base.OnPause();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _childViewsCreated = false;
        }

        /// <summary>
        /// Sets up the views of the layout, parent, once they exist.
        /// </summary>
        public virtual void CreateChildViews(View parent, Bundle bundle)
        {
        }

        protected virtual void Resumed()
        {
        }

        protected virtual void Paused()
        {
        }

        /// <summary>
        /// Back was pressed while this fragment was on top: true when the fragment dealt with it,
        /// false to let the activity go back.
        /// </summary>
        public virtual bool OnBackPressed()
        {
            return false;
        }

        /// <summary>
        /// Sets up the views of a fragment that the activity passed while going back and then
        /// kept, and those of its own fragments.
        /// </summary>
        internal void BuildPendingViews()
        {
            if (View == null)
                return;
            CreateChildViewsOnce(null);
            if (IsResumed && !_resumedCalled)
            {
                _resumedCalled = true;
                Resumed();
            }
            foreach (var child in ChildFragmentManager.Fragments)
            {
                var nested = child as BaseFragment<T>;
                if (nested != null)
                    nested.BuildPendingViews();
            }
        }

        private void CreateChildViewsOnce(Bundle savedInstanceState)
        {
            if (_childViewsCreated)
                return;
            _childViewsCreated = true;
            CreateChildViews(_content, savedInstanceState);
        }

        // --- navigation and the screen ---------------------------------------------------

        public void GoBackTo(Type fragmentType)
        {
            var host = base.Activity as BaseActivity<T>;
            if (host != null)
                host.GoBackTo(fragmentType);
        }

        public void SetTitle(int resId)
        {
            var host = base.Activity;
            if (host != null)
                SetTitle(host.Resources.GetString(resId));
        }

        /// <summary>
        /// Shows the title as the activity's title (and in its toolbar_title view, if any).
        /// </summary>
        public void SetTitle(string title)
        {
            var host = base.Activity;
            if (host == null)
                return;
            host.Title = title;
            var titleView = host.FindViewById(Mobile.Common.Resource.Id.toolbar_title) as TextView;
            if (titleView != null)
                titleView.Text = title;
        }

        /// <summary>
        /// Puts a search field (layout search_widget) in the header, with the string hintResId as
        /// its hint; each change of its text calls OnSearch.
        /// </summary>
        public void SetupSearch(int hintResId)
        {
            var context = base.Activity;
            var widget = Inflate(Mobile.Common.Resource.Layout.search_widget);
            var field = widget as EditText ?? widget.FindViewById(Mobile.Common.Resource.Id.search_widget) as EditText;
            if (field == null)
            {
                field = new EditText(context) { Id = Mobile.Common.Resource.Id.search_widget };
                widget = field;
            }
            var search = AppResources.Text(context, Mobile.Common.Resource.String.search, "Search");
            field.Hint = AppResources.Text(context, hintResId, search);
            field.TextChanged += (sender, e) => OnSearch(field.Text);
            AddHeaderView(widget);
        }

        protected virtual void OnSearch(string text)
        {
        }

        /// <summary>
        /// Inflates a layout of the app, not attached to any view.
        /// </summary>
        public View Inflate(int layoutResId)
        {
            return LayoutInflater.From(base.Activity).Inflate(layoutResId, null);
        }

        /// <summary>
        /// Adds a view to the header above the fragment's layout.
        /// </summary>
        public void AddHeaderView(View view)
        {
            _header.AddView(view);
        }

        // --- the floating action button --------------------------------------------------

        /// <summary>
        /// Gives the floating action button its icon; ShowFab shows it.
        /// </summary>
        public void SetupFab(int drawableResId)
        {
            _fab.SetImageResource(drawableResId);
        }

        public void ShowFab()
        {
            _fab.Visibility = ViewStates.Visible;
        }

        public void HideFab()
        {
            HideFab(false);
        }

        /// <summary>
        /// Hides the floating action button; animate has it shrink away (nothing is drawn here).
        /// </summary>
        public void HideFab(bool animate)
        {
            _fab.Visibility = ViewStates.Gone;
        }

        public void EnableFab()
        {
            _fab.Enabled = true;
        }

        /// <summary>
        /// Called when the floating action button is tapped.
        /// </summary>
        protected virtual void OnFabClicked()
        {
        }

        /// <summary>
        /// Covers the fragment's layout with an overlay showing content (as the button growing
        /// into a panel).
        /// </summary>
        public void ExpandFabToOverlayView(View content)
        {
            _overlay.RemoveAllViews();
            _overlay.AddView(content);
            _overlay.Visibility = ViewStates.Visible;
            _content.Visibility = ViewStates.Gone;
        }

        public void HideOverlayView()
        {
            _overlay.Visibility = ViewStates.Gone;
            _overlay.RemoveAllViews();
            _content.Visibility = ViewStates.Visible;
        }

        // --- dialogs ---------------------------------------------------------------------

        /// <summary>
        /// Asks a yes/no question; the answer runs onYes or onNo (either may be null).
        /// </summary>
        public void ConfirmDialog(View anchor, string title, string message, Action onYes, Action onNo = null)
        {
            var builder = NewDialog(anchor, title, message);
            builder.SetPositiveButton("Yes", (sender, e) => Run(onYes));
            builder.SetNegativeButton("No", (sender, e) => Run(onNo));
            builder.Show();
        }

        /// <summary>
        /// Tells the user something; OK runs onOk.
        /// </summary>
        public void AlertDialog(View anchor, string title, string message, Action onOk)
        {
            var builder = NewDialog(anchor, title, message);
            builder.SetPositiveButton("OK", (sender, e) => Run(onOk));
            builder.Show();
        }

        /// <summary>
        /// After a transaction is saved: finish, start another, or reprint the receipt.
        /// </summary>
        public void FinishTransactionDialog(View anchor, string title, string message, Action finish, Action another, Action reprint)
        {
            var builder = NewDialog(anchor, title, message);
            builder.SetPositiveButton("Finish", (sender, e) => Run(finish));
            builder.SetNegativeButton("Another", (sender, e) => Run(another));
            builder.SetNeutralButton("Reprint", (sender, e) => Run(reprint));
            builder.Show();
        }

        /// <summary>
        /// After a vehicle is dispatched: print the delivery receipt, go back, or be done.
        /// </summary>
        public void FinishDispatchTransactionDialog(View anchor, string title, string message, Action print, Action back, Action done)
        {
            var builder = NewDialog(anchor, title, message);
            builder.SetPositiveButton("Done", (sender, e) => Run(done));
            builder.SetNegativeButton("Back", (sender, e) => Run(back));
            builder.SetNeutralButton("Print", (sender, e) => Run(print));
            builder.Show();
        }

        /// <summary>
        /// After a vehicle is unloaded: be done, unload another, or reprint the receipt.
        /// </summary>
        public void UnloadAlertDialog(View anchor, string title, string message, Action done, Action another, Action reprint)
        {
            var builder = NewDialog(anchor, title, message);
            builder.SetPositiveButton("Done", (sender, e) => Run(done));
            builder.SetNegativeButton("Another", (sender, e) => Run(another));
            builder.SetNeutralButton("Reprint", (sender, e) => Run(reprint));
            builder.Show();
        }

        /// <summary>
        /// A dialog that only its buttons close, in the context of anchor (or of the activity).
        /// </summary>
        private AlertDialog.Builder NewDialog(View anchor, string title, string message)
        {
            var context = anchor != null && anchor.Context != null ? anchor.Context : base.Activity;
            var builder = AndroidVersion >= BuildVersionCodes.N
                ? new AlertDialog.Builder(context, DialogTheme)
                : new AlertDialog.Builder(context);
            builder.SetTitle(title);
            builder.SetMessage(message);
            builder.SetCancelable(false);
            return builder;
        }

        private static void Run(Action action)
        {
            if (action != null)
                action();
        }

        // --- settings --------------------------------------------------------------------

        /// <summary>
        /// The flag of the app's settings file, the asset AppConfig.xml: the text of
        /// /config/is_briteza (the app reads it as a bool), or null when it is not there.
        /// </summary>
        public string GetFromSettingsFile()
        {
            var document = new XmlDocument();
            using (var reader = new StreamReader(Context.Assets.Open("AppConfig.xml")))
                document.LoadXml(reader.ReadToEnd());
            var flag = document.SelectSingleNode("/config/is_briteza");
            return flag == null ? null : flag.InnerText;
        }
    }
}
