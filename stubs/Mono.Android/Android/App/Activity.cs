// Stand-in for Android.App.Activity and Android.App.Result of Mono.Android: a screen. The phone
// creates it and runs its lifecycle (OnCreate, OnStart, OnResume, OnPause, OnStop, OnDestroy,
// OnNewIntent, OnActivityResult) through Instrumentation; starting another activity and
// finishing go to the phone through Phone.
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public enum Result
    {
        FirstUser = 1,
        Canceled = 0,
        Ok = -1
    }

    public class Activity : ContextThemeWrapper
    {
        private readonly Window _window;
        private Intent _intent;
        private string _title;
        private bool _finishing;
        private Result _resultCode = Result.Canceled;
        private Intent _resultData;

        public Activity()
        {
            _window = new Window(this);
        }

        protected Activity(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            _window = new Window(this);
        }

        /// <summary>
        /// The intent the activity was started with (set by the phone), or the last one given to
        /// it.
        /// </summary>
        public Intent Intent
        {
            get { return _intent; }
            set { _intent = value; }
        }

        public Application Application
        {
            get { return Phone.CurrentApplication; }
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public Window Window
        {
            get { return _window; }
        }

        public LayoutInflater LayoutInflater
        {
            get { return LayoutInflater.From(this); }
        }

        public MenuInflater MenuInflater
        {
            get { return new MenuInflater(this); }
        }

        public bool IsFinishing
        {
            get { return _finishing; }
        }

        /// <summary>
        /// Stand-in only: what SetResult gave, for the phone to hand to the activity that started
        /// this one for a result.
        /// </summary>
        public Result ResultCode
        {
            get { return _resultCode; }
        }

        public Intent ResultData
        {
            get { return _resultData; }
        }

        public void SetTitle(int titleId)
        {
            _title = Resources.GetString(titleId);
        }

        public virtual void SetContentView(int layoutResID)
        {
            SetContentView(LayoutInflater.Inflate(layoutResID, null));
        }

        public virtual void SetContentView(View view)
        {
            _window.SetContentView(view);
        }

        public View FindViewById(int id)
        {
            return _window.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)_window.FindViewById(id);
        }

        /// <summary>
        /// The phone's code runs on its UI thread, so the action runs at once.
        /// </summary>
        public void RunOnUiThread(Action action)
        {
            action();
        }

        public virtual void StartActivityForResult(Intent intent, int requestCode)
        {
            Phone.StartActivity(this, intent, requestCode);
        }

        public void SetResult(Result resultCode)
        {
            SetResult(resultCode, null);
        }

        public void SetResult(Result resultCode, Intent data)
        {
            _resultCode = resultCode;
            _resultData = data;
        }

        public virtual void Finish()
        {
            if (_finishing)
                return;
            _finishing = true;
            if (Phone.ActivityFinishing != null)
                Phone.ActivityFinishing(this);
        }

        /// <summary>
        /// Transition animations are not drawn.
        /// </summary>
        public void OverridePendingTransition(int enterAnim, int exitAnim)
        {
        }

        /// <summary>
        /// The title bar's progress spinner is not drawn.
        /// </summary>
        public void SetProgressBarIndeterminateVisibility(bool visible)
        {
        }

        public bool RequestWindowFeature(WindowFeatures featureId)
        {
            return true;
        }

        /// <summary>
        /// The phone builds the options menu afresh each time it shows it.
        /// </summary>
        public virtual void InvalidateOptionsMenu()
        {
        }

        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected internal virtual void OnStart()
        {
        }

        protected internal virtual void OnResume()
        {
        }

        protected internal virtual void OnPause()
        {
        }

        protected internal virtual void OnStop()
        {
        }

        protected internal virtual void OnDestroy()
        {
        }

        protected internal virtual void OnNewIntent(Intent intent)
        {
        }

        protected internal virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        /// <summary>
        /// The phone builds the options menu through this: the activity's OnCreateOptionsMenu
        /// (and, in a FragmentActivity, its fragments'). featureId 0 is the options panel.
        /// </summary>
        public virtual bool OnCreatePanelMenu(int featureId, IMenu menu)
        {
            return OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// The phone reports a pressed menu item through this: the activity's
        /// OnOptionsItemSelected first (then, in a FragmentActivity, its fragments').
        /// </summary>
        public virtual bool OnMenuItemSelected(int featureId, IMenuItem item)
        {
            return OnOptionsItemSelected(item);
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu)
        {
            return true;
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item)
        {
            return false;
        }
    }
}
