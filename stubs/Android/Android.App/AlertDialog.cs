// Stand-in for Android.App.AlertDialog and AlertDialog.Builder (Mono.Android): a dialog with a title, a message and up to
// three buttons (positive, negative, neutral). The host reads Title, Message and Buttons and presses a button with
// PressButton(DialogButtonType) — or GetButton(which).PerformClick(), the real API — which calls the button's handler and
// then dismisses the dialog, as Android does.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class AlertDialog : Dialog
    {
        private readonly Dictionary<int, (string Text, EventHandler<DialogClickEventArgs> Handler)> _buttons
            = new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();
        private readonly Dictionary<int, Button> _buttonViews = new Dictionary<int, Button>();

        protected AlertDialog(Context context) : base(context) { }

        protected AlertDialog(Context context, int themeResId) : base(context, themeResId) { }

        protected AlertDialog(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener)
            : base(context, cancelable, cancelListener) { }

        protected AlertDialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>Stand-in: the message set with SetMessage (HTML given as spanned text comes as its plain text).</summary>
        public string Message { get; private set; }

        /// <summary>Stand-in: the buttons, by which (DialogButtonType as int: -1 positive, -2 negative, -3 neutral) and text.</summary>
        public IReadOnlyDictionary<DialogButtonType, string> Buttons => _buttons.ToDictionary(b => (DialogButtonType)b.Key, b => b.Value.Text);

        /// <summary>Stand-in: a custom view set with SetView (or Builder.SetView).</summary>
        public View CustomView { get; private set; }

        public void SetMessage(string message) => Message = message;

        public void SetMessage(Java.Lang.ICharSequence message) => Message = message?.ToString();

        /// <summary>
        /// The view replaces the dialog's whole content here. On Android, an AlertDialog shows such
        /// a view in its custom panel, with the title, message and buttons still around it.
        /// </summary>
        public void SetView(View view)
        {
            CustomView = view;
            if (view != null)
                SetContentView(view);
        }

        /// <summary>
        /// Any int is kept as a button here. Android's AlertDialog accepts only the positive,
        /// negative and neutral values and throws IllegalArgumentException for any other.
        /// </summary>
        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
            => _buttons[whichButton] = (text, handler);

        public void SetButton(DialogButtonType whichButton, string text, EventHandler<DialogClickEventArgs> handler)
            => SetButton((int)whichButton, text, handler);

        /// <summary>The button of the dialog (null when the dialog has no such button), as a Button a host can click.</summary>
        public Button GetButton(int whichButton)
        {
            // A Button comes back here as soon as the button has been set, even before Show. On
            // Android, getButton gives null until the dialog has been created.
            if (!_buttons.TryGetValue(whichButton, out var button))
                return null;
            if (!_buttonViews.TryGetValue(whichButton, out var view))
            {
                view = new Button(Context) { Text = button.Text };
                view.Click += (sender, e) => PressButton(whichButton);
                _buttonViews[whichButton] = view;
            }
            return view;
        }

        public Button GetButton(DialogButtonType whichButton) => GetButton((int)whichButton);

        /// <summary>Stand-in: the person presses a button: its handler runs, then the dialog is dismissed.</summary>
        public void PressButton(int whichButton)
        {
            if (!IsShowing)
                throw new InvalidOperationException("The dialog is not showing.");
            if (!_buttons.TryGetValue(whichButton, out var button))
                throw new InvalidOperationException($"The dialog has no button {(DialogButtonType)whichButton}.");
            button.Handler?.Invoke(this, new DialogClickEventArgs(whichButton));
            Dismiss();
        }

        public void PressButton(DialogButtonType whichButton) => PressButton((int)whichButton);

        public class Builder : Java.Lang.Object
        {
            private readonly Context _context;
            private readonly int _themeResId;
            private string _title;
            private string _message;
            private View _view;
            private bool _cancelable = true;
            private IDialogInterfaceOnCancelListener _cancelListener;
            private readonly Dictionary<int, (string, EventHandler<DialogClickEventArgs>)> _buttons
                = new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();

            public Builder(Context context) : this(context, 0) { }

            public Builder(Context context, int themeResId)
            {
                _context = context ?? throw new ArgumentNullException(nameof(context));
                _themeResId = themeResId;
            }

            public Context Context => _context;

            public Builder SetTitle(string title)
            {
                _title = title;
                return this;
            }

            public Builder SetTitle(Java.Lang.ICharSequence title) => SetTitle(title?.ToString());

            public Builder SetTitle(int titleId) => SetTitle(_context.Resources.GetString(titleId));

            public Builder SetMessage(string message)
            {
                _message = message;
                return this;
            }

            public Builder SetMessage(Java.Lang.ICharSequence message) => SetMessage(message?.ToString());

            public Builder SetMessage(int messageId) => SetMessage(_context.Resources.GetString(messageId));

            public Builder SetView(View view)
            {
                _view = view;
                return this;
            }

            public Builder SetCancelable(bool cancelable)
            {
                _cancelable = cancelable;
                return this;
            }

            public Builder SetOnCancelListener(IDialogInterfaceOnCancelListener listener)
            {
                _cancelListener = listener;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => AddButton(DialogButtonType.Positive, text, handler);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => AddButton(DialogButtonType.Negative, text, handler);
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => AddButton(DialogButtonType.Neutral, text, handler);
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton(_context.Resources.GetString(textId), handler);
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNegativeButton(_context.Resources.GetString(textId), handler);
            public Builder SetNeutralButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNeutralButton(_context.Resources.GetString(textId), handler);

            public Builder SetPositiveButton(string text, IDialogInterfaceOnClickListener listener) => SetPositiveButton(text, Listen(listener));
            public Builder SetNegativeButton(string text, IDialogInterfaceOnClickListener listener) => SetNegativeButton(text, Listen(listener));

            private static EventHandler<DialogClickEventArgs> Listen(IDialogInterfaceOnClickListener listener)
                => listener == null ? null : (EventHandler<DialogClickEventArgs>)((sender, e) => listener.OnClick((IDialogInterface)sender, e.Which));

            private Builder AddButton(DialogButtonType which, string text, EventHandler<DialogClickEventArgs> handler)
            {
                _buttons[(int)which] = (text, handler);
                return this;
            }

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(_context, _themeResId);
                dialog.SetTitle(_title);
                dialog.SetMessage(_message);
                dialog.SetCancelable(_cancelable);
                dialog.SetOnCancelListener(_cancelListener);
                if (_view != null)
                    dialog.SetView(_view);
                foreach (var button in _buttons)
                    dialog.SetButton(button.Key, button.Value.Item1, button.Value.Item2);
                return dialog;
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }
}
