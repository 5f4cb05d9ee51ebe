// Stand-in for Android.Support.V4.App.Fragment of Mono.Android (support library v4): a part of an
// activity's screen with its own lifecycle, run by the FragmentManager that holds it (see
// FragmentManager for the order of the calls).
using System;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public class Fragment : Java.Lang.Object
    {
        private FragmentActivity _activity;
        private FragmentManager _fragmentManager;
        private FragmentManager _childFragmentManager;
        private Fragment _parentFragment;
        private View _view;
        private bool _hasOptionsMenu;

        public Fragment()
        {
        }

        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        internal int State { get; set; }

        internal int ContainerId { get; set; }

        internal bool Removing { get; set; }

        public FragmentActivity Activity
        {
            get { return _activity; }
        }

        public Context Context
        {
            get { return _activity; }
        }

        public Resources Resources
        {
            get
            {
                if (_activity == null)
                    throw new Java.Lang.IllegalStateException("Fragment " + this + " not attached to Activity");
                return _activity.Resources;
            }
        }

        public View View
        {
            get { return _view; }
        }

        public Bundle Arguments { get; set; }

        public bool RetainInstance { get; set; }

        public string Tag { get; internal set; }

        /// <summary>
        /// The id of the view the fragment's view sits in, 0 for none.
        /// </summary>
        public int Id
        {
            get { return ContainerId; }
        }

        public bool IsAdded
        {
            get { return _activity != null && !Removing; }
        }

        public bool IsResumed
        {
            get { return State == FragmentManager.Resumed; }
        }

        public bool IsVisible
        {
            // The support library also requires the view to be attached to a window and the
            // fragment not to be hidden. Here a visible view that is not on screen still counts.
            get { return IsAdded && _view != null && _view.Visibility == ViewStates.Visible; }
        }

        public bool HasOptionsMenu
        {
            get { return _hasOptionsMenu; }
        }

        public FragmentManager FragmentManager
        {
            get { return _fragmentManager; }
        }

        /// <summary>
        /// The manager of the fragments inside this one.
        /// </summary>
        public FragmentManager ChildFragmentManager
        {
            get
            {
                if (_childFragmentManager == null)
                {
                    _childFragmentManager = new FragmentManager(_activity, this);
                    _childFragmentManager.DispatchState(System.Math.Min(State, FragmentManager.Resumed));
                }
                return _childFragmentManager;
            }
        }

        public Fragment ParentFragment
        {
            get { return _parentFragment; }
        }

        public string GetString(int resId)
        {
            return Resources.GetString(resId);
        }

        public void SetHasOptionsMenu(bool hasMenu)
        {
            // Only the flag is set here. When the value changes while the fragment is added and
            // not hidden, the support library also has the activity rebuild its options menu.
            _hasOptionsMenu = hasMenu;
        }

        public void StartActivity(Intent intent)
        {
            _activity.StartActivity(intent);
        }

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            // The request code goes to the activity unchanged. The support library marks it so
            // that the result is delivered to this fragment's OnActivityResult, which this stub
            // does not do.
            _activity.StartActivityForResult(intent, requestCode);
        }

        public virtual void OnAttach(Context context)
        {
            var activity = context as Android.App.Activity;
            if (activity != null)
                OnAttach(activity);
        }

        public virtual void OnAttach(Android.App.Activity activity)
        {
        }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return null;
        }

        public virtual void OnViewCreated(View view, Bundle savedInstanceState)
        {
        }

        public virtual void OnActivityCreated(Bundle savedInstanceState)
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnStop()
        {
        }

        public virtual void OnDestroyView()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnDetach()
        {
        }

        public virtual void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
        {
        }

        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item)
        {
            return false;
        }

        // --- what the fragment manager does to the fragment ----------------------------------

        internal void Attach(FragmentActivity activity, FragmentManager manager, Fragment parent)
        {
            _activity = activity;
            _fragmentManager = manager;
            _parentFragment = parent;
            OnAttach((Context)activity);
            if (parent == null && activity != null)
                activity.OnAttachFragment(this);
        }

        internal void Detach()
        {
            OnDetach();
            _activity = null;
            _fragmentManager = null;
            _parentFragment = null;
            _childFragmentManager = null;
        }

        /// <summary>
        /// Makes the fragment's view and puts it in its container (a fragment without a container
        /// keeps its view to itself).
        /// </summary>
        internal virtual void CreateView(ViewGroup container)
        {
            var view = OnCreateView(LayoutInflater.From(_activity), container, null);
            _view = view;
            if (view != null)
            {
                if (container != null)
                    container.AddView(view);
                OnViewCreated(view, null);
            }
        }

        internal virtual void DestroyView()
        {
            OnDestroyView();
            if (_view != null)
            {
                var container = _view.Parent as ViewGroup;
                if (container != null)
                    container.RemoveView(_view);
            }
            _view = null;
        }

        internal FragmentManager ChildManagerIfAny
        {
            get { return _childFragmentManager; }
        }

        public override string ToString()
        {
            return GetType().Name + "{" + (Tag ?? ContainerId.ToString(System.Globalization.CultureInfo.InvariantCulture)) + "}";
        }
    }
}
