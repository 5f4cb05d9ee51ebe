// Stand-in for Android.Support.V4.App.DialogFragment of Mono.Android (support library v4): a
// fragment shown as a dialog. Its dialog (OnCreateDialog) is made before its view (OnCreateView),
// which becomes the dialog's content; the dialog is shown when the fragment starts. Dismissing the
// fragment, or the dialog itself (a button, Back), removes the fragment.
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public class DialogFragment : Fragment
    {
        private Dialog _dialog;
        private bool _cancelable = true;
        private bool _dismissed;

        public DialogFragment()
        {
        }

        protected DialogFragment(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public Dialog Dialog
        {
            get { return _dialog; }
        }

        public bool Cancelable
        {
            get { return _cancelable; }
            set
            {
                _cancelable = value;
                if (_dialog != null)
                    _dialog.SetCancelable(value);
            }
        }

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            return new Dialog(Activity);
        }

        public virtual void Show(FragmentManager manager, string tag)
        {
            _dismissed = false;
            manager.BeginTransaction().Add(this, tag).Commit();
        }

        public virtual void Dismiss()
        {
            DismissInternal();
        }

        public virtual void DismissAllowingStateLoss()
        {
            DismissInternal();
        }

        public virtual void OnDismiss(IDialogInterface dialog)
        {
            DismissInternal();
        }

        public virtual void OnCancel(IDialogInterface dialog)
        {
        }

        public override void OnStart()
        {
            base.OnStart();
            if (_dialog != null)
                _dialog.Show();
        }

        public override void OnStop()
        {
            base.OnStop();
            if (_dialog != null)
                _dialog.Hide();
        }

        internal override void CreateView(Android.Views.ViewGroup container)
        {
            // OnCreateDialog always gets null here, while the support library passes the
            // fragment's saved state.
            var dialog = OnCreateDialog(null);
            _dialog = dialog;
            dialog.SetCancelable(_cancelable);
            dialog.DismissEvent += (sender, e) => OnDismiss(dialog);
            dialog.CancelEvent += (sender, e) => OnCancel(dialog);
            base.CreateView(null);
            if (View != null)
                dialog.SetContentView(View);
        }

        internal override void DestroyView()
        {
            var dialog = _dialog;
            _dismissed = true;
            if (dialog != null)
                dialog.Dismiss();
            base.DestroyView();
            _dialog = null;
        }

        private void DismissInternal()
        {
            if (_dismissed)
                return;
            _dismissed = true;
            if (_dialog != null)
                _dialog.Dismiss();
            if (FragmentManager != null)
                FragmentManager.BeginTransaction().Remove(this).Commit();
        }
    }
}
