// Stand-in for Android.App.ProgressDialog and Android.App.ProgressDialogStyle of Mono.Android: an
// alert dialog that shows a message while work goes on.
using Android.Content;

namespace Android.App
{
    public enum ProgressDialogStyle
    {
        Spinner = 0,
        Horizontal = 1
    }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context)
            : base(context)
        {
            Indeterminate = true;
        }

        public ProgressDialog(Context context, int theme)
            : base(context, theme)
        {
            Indeterminate = true;
        }

        public bool Indeterminate { get; set; }

        /// <summary>
        /// Stand-in only: the style last set.
        /// </summary>
        public ProgressDialogStyle Style { get; private set; }

        public static ProgressDialog Show(Context context, string title, string message)
        {
            var dialog = new ProgressDialog(context);
            dialog.SetTitle(title);
            dialog.SetMessage(message);
            dialog.Show();
            return dialog;
        }

        public void SetProgressStyle(ProgressDialogStyle style)
        {
            Style = style;
        }
    }
}
