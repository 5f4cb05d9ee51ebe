/*
 * Builds an error dialog from a message and an exception. Both public Build overloads go to one
 * private Build, which sets the title, the OK button and the content view from CreateView.
 * CreateView fills in the error_alert layout, or a plain fallback layout if that one lacks the
 * text views.
 */
using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Mobile.Common.Util;

namespace Mobile.Common.Core
{
    /// <summary>
    /// Builds the framework's error dialog (layout error_alert): a title, what went wrong
    /// (summary_text) and the technical detail of the exception (technical_text), with an OK
    /// button.
    /// </summary>
    public class ErrorAlertBuilder
    {
        private const string DefaultTitle = "Error";
        private const string DefaultTechnicalInfo = "No technical information is available.";

        private readonly Context _context;

        public ErrorAlertBuilder(Context context)
        {
            _context = context;
        }

        /// <summary>
        /// The dialog, not yet shown, in the dialog theme themeResId.
        /// </summary>
        public AlertDialog Build(string message, Exception exception, int themeResId)
        {
            // Passes iconRes 0, so CreateView hides the layout's icon, and onOk null, so OK only
            // closes the dialog.
            return Build(message, exception, themeResId, 0, null);
        }

        /// <summary>
        /// The dialog, not yet shown, with the icon iconRes; OK runs onOk.
        /// </summary>
        public AlertDialog Build(string message, Exception exception, int iconRes, Action onOk)
        {
            // Passes themeResId 0, so AlertDialog.Builder uses the context's default alert dialog
            // theme.
            return Build(message, exception, 0, iconRes, onOk);
        }

        private AlertDialog Build(string message, Exception exception, int themeResId, int iconRes, Action onOk)
        {
            var builder = new AlertDialog.Builder(_context, themeResId);
            builder.SetTitle(AppResources.Text(_context, Mobile.Common.Resource.String.error_alert_title, DefaultTitle));
            builder.SetView(CreateView(message, exception, iconRes));
            // The dialog closes on OK whether or not onOk is given; onOk runs first.
            builder.SetPositiveButton("OK", (sender, e) =>
            {
                if (onOk != null)
                    onOk();
            });
            // Back and touches outside the dialog do not close it, so only OK does.
            builder.SetCancelable(false);
            return builder.Create();
        }

        private View CreateView(string message, Exception exception, int iconRes)
        {
            var view = LayoutInflater.From(_context).Inflate(Mobile.Common.Resource.Layout.error_alert, null);
            var summary = view.FindViewById<TextView>(Mobile.Common.Resource.Id.summary_text);
            var technical = view.FindViewById<TextView>(Mobile.Common.Resource.Id.technical_text);
            var icon = view.FindViewById(Mobile.Common.Resource.Id.icon) as ImageView;
            // If the inflated layout lacks either text view, a bare vertical layout with two new
            // TextViews takes its place, and the icon is dropped.
            if (summary == null || technical == null)
            {
                var layout = new LinearLayout(_context) { Orientation = Orientation.Vertical };
                summary = new TextView(_context) { Id = Mobile.Common.Resource.Id.summary_text };
                technical = new TextView(_context) { Id = Mobile.Common.Resource.Id.technical_text };
                layout.AddView(summary);
                layout.AddView(technical);
                view = layout;
                icon = null;
            }
            summary.Text = message;
            // For example, an exception of type IOException with message "Disk full" shows as
            // "IOException: Disk full".
            technical.Text = exception != null
                ? exception.GetType().Name + ": " + exception.Message
                : AppResources.Text(_context, Mobile.Common.Resource.String.default_technical_info_text, DefaultTechnicalInfo);
            if (icon != null)
            {
                // An iconRes of 0 hides the icon view instead of leaving the layout's own image.
                if (iconRes != 0)
                    icon.SetImageResource(iconRes);
                else
                    icon.Visibility = ViewStates.Gone;
            }
            return view;
        }
    }
}
