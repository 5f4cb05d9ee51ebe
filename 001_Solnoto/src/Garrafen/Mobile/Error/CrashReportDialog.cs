/*
 * Shows an untitled dialog for an uncaught exception log entry that the user cannot cancel, with
 * buttons to close it, reveal the details or report it. Callers set OnClose and OnReport before
 * calling Show(entry). Close always dismisses the dialog and then raises OnClose if it is set.
 * Report dismisses the dialog and raises OnReport only when a handler exists; otherwise the tap
 * does nothing.
 */
using System;
using Garrafen.Core.Error;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Garrafen.Mobile.Error
{
    public class CrashReportDialog : Dialog
    {
        public EventHandler OnClose;
        public EventHandler OnReport;

        /// <summary>
        /// The context is wrapped in the device-default light alert theme. The no-title feature is
        /// requested here because Android requires window features to be set before any content
        /// view.
        /// </summary>
        public CrashReportDialog(Context context) : base(new ContextThemeWrapper(context, Android.Resource.Style.ThemeDeviceDefaultLightDialogAlert))
        {
            RequestWindowFeature((int)WindowFeatures.NoTitle);
        }

        public void Show(UncaughtExceptionLogEntry entry)
        {
            SetCancelable(false);
            View rootView = LayoutInflater.Inflate(Resource.Layout.INTERNAL_crash_report, null);

            TextView btnClose = rootView.FindViewById<TextView>(Resource.Id.btnCloseReport);
            TextView message = rootView.FindViewById<TextView>(Resource.Id.txtMessage);
            btnClose.Click += (sender, arg) =>
            {
                Dismiss();
                if (OnClose != null) OnClose();
            };
            TextView textField = rootView.FindViewById<TextView>(Resource.Id.btnDetails);
            // Tapping details replaces the message text with the entry's message and its stack
            // trace, separated by a newline.
            textField.Click += (sender, arg) => { message.Text = entry.Message + "\n" + entry.Stacktrace; };
            TextView report = rootView.FindViewById<TextView>(Resource.Id.btnReport);
            report.Click += (sender, arg) =>
            {
                if (OnReport != null)
                {
                    Dismiss();
                    OnReport();
                }
            };
            SetContentView(rootView);
            Window.SetLayout(ViewGroup.LayoutParams.MatchParent,
                             ViewGroup.LayoutParams.WrapContent);
            Show();
        }
    }
}
