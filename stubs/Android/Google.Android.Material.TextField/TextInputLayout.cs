// Stand-in for Google.Android.Material.TextField.TextInputLayout and TextInputEditText (Xamarin.Google.Android.Material):
// the layout keeps the hint (android:hint), the error text (setting Error turns ErrorEnabled on) and the helper text, and
// finds its EditText among its children. Host-facing: Error, Hint, EditText.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Google.Android.Material.TextField
{
    public class TextInputLayout : LinearLayout
    {
        private string _error;
        private string _hint;
        private bool _errorEnabled;

        public TextInputLayout(Context context) : base(context)
        {
            Orientation = Orientation.Vertical;
        }

        public TextInputLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Orientation = Orientation.Vertical;
            if (attrs != null)
                _hint = AttributeReader.Text(context, attrs, "hint");
        }

        /// <summary>
        /// defStyleAttr is ignored here, unlike Material, which applies it.
        /// </summary>
        public TextInputLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs)
        {
        }

        protected TextInputLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public EditText EditText => FindEditText(this);

        public string Error
        {
            get => _errorEnabled ? _error : null;
            set
            {
                if (!string.IsNullOrEmpty(value))
                    ErrorEnabled = true;
                SetState(ref _error, value, nameof(Error));
            }
        }

        public bool ErrorEnabled
        {
            get => _errorEnabled;
            set => SetState(ref _errorEnabled, value, nameof(ErrorEnabled));
        }

        public string Hint
        {
            // This ignores HintEnabled, unlike Material, whose hint reads null when hints are
            // disabled.
            get => _hint ?? EditText?.Hint;
            set => SetState(ref _hint, value, nameof(Hint));
        }

        public bool HintEnabled { get; set; } = true;

        /// <summary>
        /// This is a plain property: non-empty helper text does not turn HelperTextEnabled on, as
        /// it does in Material.
        /// </summary>
        public string HelperText { get; set; }

        public bool HelperTextEnabled { get; set; }

        public bool PasswordVisibilityToggleEnabled { get; set; }

        private static EditText FindEditText(ViewGroup group)
        {
            for (var i = 0; i < group.ChildCount; i++)
            {
                var child = group.GetChildAt(i);
                if (child is EditText editText)
                    return editText;
                if (child is ViewGroup inner && FindEditText(inner) is EditText nested)
                    return nested;
            }
            return null;
        }
    }

    public class TextInputEditText : EditText
    {
        public TextInputEditText(Context context) : base(context)
        {
        }

        public TextInputEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TextInputEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected TextInputEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
