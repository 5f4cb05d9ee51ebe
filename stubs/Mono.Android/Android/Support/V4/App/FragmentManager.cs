// Stand-in for Android.Support.V4.App.FragmentManager and FragmentTransaction of Mono.Android
// (support library v4): holds an activity's fragments (or a fragment's child fragments) and runs
// their lifecycle along with its host's. A fragment moves up through OnAttach, OnCreate (created),
// OnCreateView with its view put in its container, OnViewCreated, OnActivityCreated (view
// created), OnStart (started), OnResume (resumed), and down through OnPause, OnStop,
// OnDestroyView, OnDestroy, OnDetach. A transaction is carried out when it is committed. A
// fragment removed by a transaction on the back stack only loses its view, and comes back when the
// back stack is popped.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public class FragmentManager : Java.Lang.Object
    {
        internal const int Initializing = 0;
        internal const int Created = 1;
        internal const int ActivityCreated = 2;
        internal const int Started = 3;
        internal const int Resumed = 4;

        private readonly FragmentActivity _activity;
        private readonly Fragment _parent;
        private readonly List<Fragment> _added = new List<Fragment>();
        private readonly List<FragmentTransaction> _backStack = new List<FragmentTransaction>();
        private int _state;

        internal FragmentManager(FragmentActivity activity, Fragment parent)
        {
            _activity = activity;
            _parent = parent;
        }

        /// <summary>
        /// The fragments added, in the order they were added.
        /// </summary>
        public IList<Fragment> Fragments
        {
            get { return _added.ToList(); }
        }

        public int BackStackEntryCount
        {
            get { return _backStack.Count; }
        }

        public FragmentTransaction BeginTransaction()
        {
            return new FragmentTransaction(this);
        }

        /// <summary>
        /// The fragment last added in the container with that id (or with that id itself).
        /// </summary>
        public Fragment FindFragmentById(int id)
        {
            // Only the fragments now added are searched, here and in FindFragmentByTag. The
            // support library also finds fragments that were removed onto the back stack, which it
            // keeps active.
            return _added.LastOrDefault(f => f.ContainerId == id);
        }

        public Fragment FindFragmentByTag(string tag)
        {
            return tag == null ? null : _added.LastOrDefault(f => f.Tag == tag);
        }

        /// <summary>
        /// Transactions are carried out when committed, so none is ever pending.
        /// </summary>
        public bool ExecutePendingTransactions()
        {
            return false;
        }

        public void PopBackStack()
        {
            PopBackStackImmediate();
        }

        /// <summary>
        /// Undoes the last transaction put on the back stack; false when there is none.
        /// </summary>
        public bool PopBackStackImmediate()
        {
            if (_backStack.Count == 0)
                return false;
            var transaction = _backStack[_backStack.Count - 1];
            _backStack.RemoveAt(_backStack.Count - 1);
            for (var i = transaction.Steps.Count - 1; i >= 0; i--)
            {
                var op = transaction.Steps[i];
                if (op.Adding)
                    RemoveFragment(op.Fragment, false);
                else
                    AddFragment(op.Fragment, op.Fragment.ContainerId, op.Fragment.Tag);
            }
            return true;
        }

        internal int Execute(FragmentTransaction transaction)
        {
            foreach (var op in transaction.Ops)
            {
                if (op.Kind == FragmentTransaction.OpKind.Remove)
                {
                    RemoveFragment(op.Fragment, transaction.OnBackStack);
                    transaction.Steps.Add(new FragmentTransaction.Step(op.Fragment, false));
                    continue;
                }
                if (op.Kind == FragmentTransaction.OpKind.Replace)
                {
                    foreach (var old in _added.Where(f => f.ContainerId == op.ContainerId && f != op.Fragment).ToList())
                    {
                        RemoveFragment(old, transaction.OnBackStack);
                        transaction.Steps.Add(new FragmentTransaction.Step(old, false));
                    }
                }
                AddFragment(op.Fragment, op.ContainerId, op.Tag);
                transaction.Steps.Add(new FragmentTransaction.Step(op.Fragment, true));
            }
            if (!transaction.OnBackStack)
                return -1;
            _backStack.Add(transaction);
            return _backStack.Count - 1;
        }

        private void AddFragment(Fragment fragment, int containerId, string tag)
        {
            if (_added.Contains(fragment))
                throw new Java.Lang.IllegalStateException("Fragment already added: " + fragment);
            fragment.ContainerId = containerId;
            if (tag != null)
                fragment.Tag = tag;
            fragment.Removing = false;
            _added.Add(fragment);
            MoveToState(fragment, _state);
        }

        private void RemoveFragment(Fragment fragment, bool keep)
        {
            if (!_added.Remove(fragment))
                return;
            fragment.Removing = true;
            MoveToState(fragment, keep ? Created : Initializing);
        }

        /// <summary>
        /// The host moved to a new state; every fragment follows it.
        /// </summary>
        internal void DispatchState(int state)
        {
            _state = state;
            foreach (var fragment in _added.ToList())
            {
                if (_added.Contains(fragment))
                    MoveToState(fragment, state);
            }
        }

        /// <summary>
        /// Each step sets the fragment's new state before calling it, so that a transaction the
        /// fragment commits from its own callback finds it where it is.
        /// </summary>
        private void MoveToState(Fragment fragment, int target)
        {
            while (fragment.State < target && _added.Contains(fragment))
            {
                fragment.State++;
                switch (fragment.State)
                {
                    case Created:
                        fragment.Attach(_activity, this, _parent);
                        // The saved state passed is always null, here and in OnActivityCreated and
                        // CreateView. The support library passes the state saved for the fragment
                        // when it is recreated.
                        fragment.OnCreate(null);
                        Children(fragment, Created);
                        break;
                    case ActivityCreated:
                        fragment.CreateView(fragment.ContainerId == 0 ? null : FindContainer(fragment));
                        fragment.OnActivityCreated(null);
                        Children(fragment, ActivityCreated);
                        break;
                    case Started:
                        fragment.OnStart();
                        Children(fragment, Started);
                        break;
                    case Resumed:
                        fragment.OnResume();
                        Children(fragment, Resumed);
                        break;
                }
            }
            while (fragment.State > target)
            {
                var state = fragment.State;
                fragment.State--;
                switch (state)
                {
                    case Resumed:
                        Children(fragment, Started);
                        fragment.OnPause();
                        break;
                    case Started:
                        Children(fragment, ActivityCreated);
                        fragment.OnStop();
                        break;
                    case ActivityCreated:
                        Children(fragment, Created);
                        fragment.DestroyView();
                        break;
                    case Created:
                        Children(fragment, Initializing);
                        // OnDestroy runs even when RetainInstance is set. The support library
                        // skips it, and the later OnCreate, for a retained fragment whose activity
                        // is recreated after a configuration change.
                        fragment.OnDestroy();
                        fragment.Detach();
                        break;
                }
            }
        }

        private static void Children(Fragment fragment, int state)
        {
            var children = fragment.ChildManagerIfAny;
            if (children != null)
                children.DispatchState(state);
        }

        private ViewGroup FindContainer(Fragment fragment)
        {
            var view = _parent != null
                ? (_parent.View == null ? null : _parent.View.FindViewById(fragment.ContainerId))
                : _activity.FindViewById(fragment.ContainerId);
            var container = view as ViewGroup;
            if (container == null)
                throw new Java.Lang.IllegalArgumentException(string.Format(CultureInfo.InvariantCulture,
                    "No view found for id 0x{0:x} for fragment {1}", fragment.ContainerId, fragment));
            return container;
        }

        // --- the options menu --------------------------------------------------------------

        internal void DispatchCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            foreach (var fragment in _added.ToList())
            {
                if (fragment.State < ActivityCreated)
                    continue;
                if (fragment.HasOptionsMenu)
                    fragment.OnCreateOptionsMenu(menu, inflater);
                Children(fragment, menu, inflater);
            }
        }

        private static void Children(Fragment fragment, IMenu menu, MenuInflater inflater)
        {
            var children = fragment.ChildManagerIfAny;
            if (children != null)
                children.DispatchCreateOptionsMenu(menu, inflater);
        }

        internal bool DispatchOptionsItemSelected(IMenuItem item)
        {
            foreach (var fragment in _added.ToList())
            {
                if (fragment.State < ActivityCreated)
                    continue;
                if (fragment.HasOptionsMenu && fragment.OnOptionsItemSelected(item))
                    return true;
                var children = fragment.ChildManagerIfAny;
                if (children != null && children.DispatchOptionsItemSelected(item))
                    return true;
            }
            return false;
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        internal enum OpKind
        {
            Add,
            Replace,
            Remove
        }

        internal sealed class Op
        {
            public OpKind Kind;
            public int ContainerId;
            public Fragment Fragment;
            public string Tag;
        }

        /// <summary>
        /// A fragment added (or removed) when the transaction was carried out.
        /// </summary>
        internal sealed class Step
        {
            public Step(Fragment fragment, bool adding)
            {
                Fragment = fragment;
                Adding = adding;
            }

            public Fragment Fragment { get; private set; }

            public bool Adding { get; private set; }
        }

        private readonly FragmentManager _manager;
        private bool _committed;

        internal FragmentTransaction(FragmentManager manager)
        {
            _manager = manager;
            Ops = new List<Op>();
            Steps = new List<Step>();
        }

        internal List<Op> Ops { get; private set; }

        internal List<Step> Steps { get; private set; }

        internal bool OnBackStack { get; private set; }

        public FragmentTransaction Add(int containerViewId, Fragment fragment)
        {
            return Add(containerViewId, fragment, null);
        }

        public FragmentTransaction Add(Fragment fragment, string tag)
        {
            return Add(0, fragment, tag);
        }

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
        {
            Ops.Add(new Op { Kind = OpKind.Add, ContainerId = containerViewId, Fragment = fragment, Tag = tag });
            return this;
        }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment)
        {
            return Replace(containerViewId, fragment, null);
        }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            if (containerViewId == 0)
                throw new Java.Lang.IllegalArgumentException("Must use non-zero containerViewId");
            Ops.Add(new Op { Kind = OpKind.Replace, ContainerId = containerViewId, Fragment = fragment, Tag = tag });
            return this;
        }

        public FragmentTransaction Remove(Fragment fragment)
        {
            Ops.Add(new Op { Kind = OpKind.Remove, Fragment = fragment });
            return this;
        }

        public FragmentTransaction AddToBackStack(string name)
        {
            // The name is ignored here. The support library stores it with the back stack entry,
            // where it can be read back and used to pop to that entry.
            OnBackStack = true;
            return this;
        }

        /// <summary>
        /// Carries the transaction out; its back stack index, or -1. A transaction is committed
        /// once.
        /// </summary>
        public int Commit()
        {
            if (_committed)
                throw new Java.Lang.IllegalStateException("commit already called");
            _committed = true;
            // The transaction runs here, before Commit returns. In the support library, Commit
            // only schedules it for later on the main thread, and PopBackStack schedules the pop
            // the same way.
            return _manager.Execute(this);
        }

        public int CommitAllowingStateLoss()
        {
            // Commit here never checks whether the activity's state has been saved, so the two
            // methods behave alike. In the support library, Commit throws after the state is saved
            // and this method does not.
            return Commit();
        }

        public void CommitNow()
        {
            // A transaction that called AddToBackStack is still pushed onto the back stack here.
            // The support library's CommitNow throws for such a transaction.
            Commit();
        }
    }
}
