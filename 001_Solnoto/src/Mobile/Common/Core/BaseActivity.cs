using System;
using System.Collections.Generic;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Mobile.Common.Util;

namespace Mobile.Common.Core
{
    /// <summary>
    /// A screen of the app. Its content is the layout named after its class (see AppResources);
    /// Created, Resumed and Paused are its OnCreate, OnResume and OnPause. It shows fragments in
    /// the view fragment_container: Show puts one on top of the back stack, GoBackTo and
    /// ShowRootFragment go back several at once, and Back asks the fragment on top first.
    /// </summary>
    public abstract class BaseActivity<T> : AppCompatActivity
    {
        private readonly Queue<Action> _pendingNavigation = new Queue<Action>();
        private bool _navigating;

        protected BaseActivity()
        {
        }

        public BaseApplication<T> App
        {
            get { return Application as BaseApplication<T>; }
        }

        public TService Resolve<TService>()
        {
            return App.Resolve<TService>();
        }

        /// <summary>
        /// True while going back over several fragments: the fragments passed on the way do not
        /// build their views.
        /// </summary>
        internal bool Unwinding { get; private set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var layout = AppResources.LayoutFor(GetType());
            if (layout != 0)
                SetContentView(layout);
            Created(savedInstanceState);
        }

        protected override void OnResume()
        {
            base.OnResume();
            Resumed();
        }

        protected override void OnPause()
        {
            Paused();
            base.OnPause();
        }

        public virtual void Created(Bundle bundle)
        {
        }

        protected virtual void Resumed()
        {
        }

        protected virtual void Paused()
        {
        }

        // --- fragments -------------------------------------------------------------------

        /// <summary>
        /// Shows a new fragment of that type (made with its parameterless constructor) in the
        /// fragment container, on top of the one there, which Back brings back.
        /// </summary>
        public void Show(Type fragmentType)
        {
            Navigate(() => Replace(NewFragment(fragmentType), true));
        }

        public void Show<TFragment>() where TFragment : Fragment
        {
            Show(typeof(TFragment));
        }

        /// <summary>
        /// Empties the back stack and shows a new fragment of that type as the only one.
        /// </summary>
        public void ShowRootFragment(Type fragmentType)
        {
            Navigate(() =>
            {
                Unwind(null);
                Replace(NewFragment(fragmentType), false);
            });
        }

        /// <summary>
        /// Goes back to the latest fragment of that type on the back stack; with none there, shows
        /// a new one as the root.
        /// </summary>
        public void GoBackTo(Type fragmentType)
        {
            Navigate(() =>
            {
                var reached = Unwind(fragmentType);
                if (fragmentType.IsInstanceOfType(reached))
                {
                    var fragment = reached as BaseFragment<T>;
                    if (fragment != null)
                        fragment.BuildPendingViews();
                    return;
                }
                Replace(NewFragment(fragmentType), false);
            });
        }

        /// <summary>
        /// Back goes to the fragment on top first; when it does not handle it, the back stack
        /// is popped, and with an empty back stack the activity finishes.
        /// </summary>
        public override void OnBackPressed()
        {
            var current = CurrentFragment as BaseFragment<T>;
            if (current != null && current.OnBackPressed())
                return;
            base.OnBackPressed();
        }

        /// <summary>
        /// The fragment in the fragment container.
        /// </summary>
        private Fragment CurrentFragment
        {
            get { return SupportFragmentManager.FindFragmentById(Mobile.Common.Resource.Id.fragment_container); }
        }

        /// <summary>
        /// Fragment changes asked for while another is being carried out (from a fragment's own
        /// callbacks) follow it, in order.
        /// </summary>
        private void Navigate(Action change)
        {
            _pendingNavigation.Enqueue(change);
            if (_navigating)
                return;
            _navigating = true;
            try
            {
                while (_pendingNavigation.Count > 0)
                    _pendingNavigation.Dequeue()();
            }
            finally
            {
                _navigating = false;
                _pendingNavigation.Clear();
            }
        }

        private void Replace(Fragment fragment, bool keepCurrent)
        {
            var transaction = SupportFragmentManager.BeginTransaction()
                .Replace(Mobile.Common.Resource.Id.fragment_container, fragment);
            if (keepCurrent && CurrentFragment != null)
                transaction.AddToBackStack(null);
            transaction.Commit();
        }

        /// <summary>
        /// Pops the back stack until the fragment on top is of the type (all of it for null) and
        /// returns the fragment then on top. The fragments brought back on the way, the last one
        /// too, do not build their views (BuildPendingViews does that for the one kept).
        /// </summary>
        private Fragment Unwind(Type fragmentType)
        {
            var current = CurrentFragment;
            if (fragmentType != null && fragmentType.IsInstanceOfType(current))
                return current;
            Unwinding = true;
            try
            {
                while (SupportFragmentManager.PopBackStackImmediate())
                {
                    current = CurrentFragment;
                    if (fragmentType != null && fragmentType.IsInstanceOfType(current))
                        break;
                }
            }
            finally
            {
                Unwinding = false;
            }
            return CurrentFragment;
        }

        private static Fragment NewFragment(Type fragmentType)
        {
            return (Fragment)Activator.CreateInstance(fragmentType);
        }
    }
}
