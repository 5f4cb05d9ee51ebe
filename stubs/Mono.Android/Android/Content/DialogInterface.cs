// Stand-in for Android.Content.IDialogInterface, DialogClickEventArgs and DialogButtonType of
// Mono.Android: what a dialog's button and item handlers get.
using System;
using Android.Runtime;

namespace Android.Content
{
    public enum DialogButtonType
    {
        Neutral = -3,
        Negative = -2,
        Positive = -1
    }

    public interface IDialogInterface : IJavaObject
    {
        void Cancel();

        void Dismiss();
    }

    /// <summary>
    /// Which is the button (a DialogButtonType as int) or the position of the item picked.
    /// </summary>
    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; private set; }
    }
}
