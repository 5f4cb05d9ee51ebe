// Stand-in for Android.Support.V4.App.FragmentActivity of Mono.Android (support library v4): an
// activity whose fragments (SupportFragmentManager) follow its lifecycle, get the Back key first
// (popping the back stack) and share its options menu.
using System;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Support.V4.App
{
    public class FragmentActivity : Activity
    {
        private readonly FragmentManager _fragments;

        public FragmentActivity()
        {
            _fragments = new FragmentManager(this, null);
        }

        protected FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            _fragments = new FragmentManager(this, null);
        }

        public FragmentManager SupportFragmentManager
        {
            get { return _fragments; }
        }

        /// <summary>
        /// Called when one of the activity's own fragments (not a child fragment) is attached.
        /// </summary>
        public virtual void OnAttachFragment(Fragment fragment)
        {
        }

        protected internal override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _fragments.DispatchState(FragmentManager.Created);
        }

        protected internal override void OnStart()
        {
            base.OnStart();
            _fragments.DispatchState(FragmentManager.ActivityCreated);
            _fragments.DispatchState(FragmentManager.Started);
        }

        protected internal override void OnResume()
        {
            base.OnResume();
            _fragments.DispatchState(FragmentManager.Resumed);
        }

        protected internal override void OnPause()
        {
            _fragments.DispatchState(FragmentManager.Started);
            base.OnPause();
        }

        protected internal override void OnStop()
        {
            _fragments.DispatchState(FragmentManager.ActivityCreated);
            base.OnStop();
        }

        protected internal override void OnDestroy()
        {
            _fragments.DispatchState(FragmentManager.Initializing);
            base.OnDestroy();
        }

        /// <summary>
        /// Pops the fragment back stack; finishes the activity when it is empty.
        /// </summary>
        public override void OnBackPressed()
        {
            if (!_fragments.PopBackStackImmediate())
                base.OnBackPressed();
        }

        public override bool OnCreatePanelMenu(int featureId, IMenu menu)
        {
            var show = base.OnCreatePanelMenu(featureId, menu);
            _fragments.DispatchCreateOptionsMenu(menu, MenuInflater);
            return show;
        }

        public override bool OnMenuItemSelected(int featureId, IMenuItem item)
        {
            return base.OnMenuItemSelected(featureId, item) || _fragments.DispatchOptionsItemSelected(item);
        }
    }
}
