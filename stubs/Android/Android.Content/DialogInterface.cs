// Stand-in for Android.Content.IDialogInterface and its listener interfaces and event arguments (Mono.Android).
using System;

namespace Android.Content
{
    public interface IDialogInterface : Runtime.IJavaObject
    {
        void Cancel();
        void Dismiss();
    }

    public interface IDialogInterfaceOnCancelListener : Runtime.IJavaObject
    {
        void OnCancel(IDialogInterface dialog);
    }

    public interface IDialogInterfaceOnDismissListener : Runtime.IJavaObject
    {
        void OnDismiss(IDialogInterface dialog);
    }

    public interface IDialogInterfaceOnClickListener : Runtime.IJavaObject
    {
        void OnClick(IDialogInterface dialog, int which);
    }

    public enum DialogButtonType
    {
        Positive = -1,
        Negative = -2,
        Neutral = -3,
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }
}
