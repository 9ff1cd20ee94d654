// Stand-in for Android.Widget.EditText, Button, CompoundButton, CheckBox, Switch and RadioButton (Mono.Android).
// EditText: focusable in touch mode; a tap focuses it and brings the soft keyboard up. Button: clickable.
// CompoundButton: holds Checked; setting it raises CheckedChange and PropertyChanged("Checked"); a click (PerformClick or
// Tap) toggles it first, as on a phone (a RadioButton only checks itself). android:checked is read from the layout.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }

        public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public EditText(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int SelectionStart { get; private set; }

        public int SelectionEnd { get; private set; }

        private protected override void ApplyDefaultState()
        {
            Clickable = true;
            LongClickable = true;
            FocusableInTouchMode = true;
        }

        private protected override bool IsEditable => true;

        public void SetSelection(int index) => SetSelection(index, index);

        public void SetSelection(int start, int stop)
        {
            // Android throws IndexOutOfBoundsException for this case; this stub throws
            // IndexOutOfRangeException, so a catch written for the Android type does not match.
            if (start < 0 || stop > Length() || start > Length() || stop < 0)
                throw new IndexOutOfRangeException($"setSpan ({start} ... {stop}) ends beyond length {Length()}");
            SelectionStart = start;
            SelectionEnd = stop;
        }

        public void SelectAll() => SetSelection(0, Length());

        protected override void OnTextChanged(Java.Lang.ICharSequence text, int start, int lengthBefore, int lengthAfter)
        {
            // The cursor follows what is typed: at the end of the new text.
            SelectionStart = SelectionEnd = text?.Length() ?? 0;
            base.OnTextChanged(text, start, lengthBefore, lengthAfter);
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }

        public Button(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public Button(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private protected override void ApplyDefaultState()
        {
            Clickable = true;
            Focusable = true;
        }
    }

    public abstract class CompoundButton : Button
    {
        private bool _checked;
        private bool _broadcasting;

        protected CompoundButton(Context context) : base(context)
        {
        }

        protected CompoundButton(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        protected CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
        {
        }

        protected CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            if (attrs != null)
                _checked = AttributeReader.Bool(context, attrs, "checked") ?? false;
        }

        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public virtual bool Checked
        {
            get => _checked;
            set
            {
                if (_checked == value)
                    return;
                _checked = value;
                // A listener that checks the box again while it is told is not told twice (as on a phone).
                if (_broadcasting)
                    return;
                _broadcasting = true;
                try
                {
                    CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                    (Parent as RadioGroup)?.OnChildCheckedChanged(this);
                }
                finally
                {
                    _broadcasting = false;
                }
                OnStateChanged(nameof(Checked));
            }
        }

        public virtual void Toggle() => Checked = !Checked;

        public override bool PerformClick()
        {
            Toggle();
            base.PerformClick();
            // Android returns whether a click listener handled the click, which is false when none
            // is set; this stub returns true in every case.
            return true;
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context)
        {
        }

        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public CheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected CheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context)
        {
        }

        public Switch(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs != null)
            {
                // Only this constructor reads android:textOn and android:textOff. The
                // three-argument one leaves TextOn and TextOff unset, while Android reads them in
                // every constructor.
                TextOn = AttributeReader.Text(context, attrs, "textOn");
                TextOff = AttributeReader.Text(context, attrs, "textOff");
            }
        }

        public Switch(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected Switch(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public string TextOn { get; set; }
        public string TextOff { get; set; }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context)
        {
        }

        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public RadioButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public RadioButton(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected RadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>A radio button is only ever checked by a click, never unchecked.</summary>
        public override void Toggle()
        {
            if (!Checked)
                base.Toggle();
        }
    }
}
