// Stand-in for Android.Widget.TextView (Mono.Android): holds its text (plain, or spanned through TextFormatted), hint,
// error, and the text settings it is given; nothing is drawn.
//
// Host-facing: Text (what the app put there or the person typed), DisplayedText (the text as shown: dots for a password
// field), Hint, Error; setting Text raises BeforeTextChanged, TextChanged, AfterTextChanged and PropertyChanged("Text")
// when the text changes — that is how a host types. OnEditorAction(ImeAction) presses the keyboard's action key
// (EditorAction; if nobody handles it, Next moves the focus on and Done puts the keyboard down). ClickLink(text) taps the
// link (a ClickableSpan such as a URLSpan from Html.FromHtml) whose text or URL is given.
// Layout XML: android:text, android:hint, android:inputType, android:imeOptions are read (besides View's attributes).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Java.Lang;

namespace Android.Widget
{
    public class TextView : View
    {
        private string _text = string.Empty;
        private ICharSequence _formatted;
        private string _hint;
        private string _error;
        private readonly List<ITextWatcher> _watchers = new List<ITextWatcher>();

        public TextView(Context context) : base(context)
        {
        }

        public TextView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
        {
        }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            if (attrs != null)
                ReadTextAttributes(context, attrs);
        }

        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public event EventHandler<TextChangedEventArgs> BeforeTextChanged;
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;

        public string Text
        {
            get => _text;
            set => ChangeText(value ?? string.Empty, null);
        }

        public ICharSequence TextFormatted
        {
            get => _formatted ?? new Java.Lang.String(_text);
            set => ChangeText(value?.ToString() ?? string.Empty, value is ISpanned ? value : null);
        }

        /// <summary>Stand-in: the text as the screen shows it (after the TransformationMethod, e.g. dots for a password).</summary>
        public string DisplayedText => TransformationMethod?.GetTransformationFormatted(TextFormatted, this)?.ToString() ?? _text;

        /// <summary>
        /// A new builder is made on each read in this stub, so editing it leaves the view's text
        /// unchanged; Android returns the view's own Editable, or null when the text is not
        /// editable.
        /// </summary>
        public IEditable EditableText => new SpannableStringBuilder(TextFormatted);

        public int Length() => _text.Length;

        public string Hint
        {
            get => _hint;
            set => SetState(ref _hint, value, nameof(Hint));
        }

        public ICharSequence HintFormatted
        {
            get => _hint == null ? null : new Java.Lang.String(_hint);
            set => Hint = value?.ToString();
        }

        public string Error
        {
            get => _error;
            set => SetState(ref _error, value, nameof(Error));
        }

        public void SetError(string error) => Error = error;

        public GravityFlags Gravity { get; set; } = GravityFlags.Top | GravityFlags.Start;

        private InputTypes _inputType;

        /// <summary>The kind of text; a password kind also sets the PasswordTransformationMethod, as on a phone.</summary>
        public InputTypes InputType
        {
            get => _inputType;
            set
            {
                _inputType = value;
                var variation = value & (InputTypes)0xff0;
                var inputClass = value & (InputTypes)0xf;
                if ((inputClass == InputTypes.ClassText && variation == InputTypes.TextVariationPassword)
                    || (inputClass == InputTypes.ClassNumber && variation == InputTypes.NumberVariationPassword))
                    TransformationMethod = PasswordTransformationMethod.Instance;
                else if (TransformationMethod is PasswordTransformationMethod)
                    TransformationMethod = null;
            }
        }

        public ImeAction ImeOptions { get; set; }

        public IMovementMethod MovementMethod { get; set; }

        public ITransformationMethod TransformationMethod { get; set; }

        public float TextSize { get; set; } = 14f;

        public Typeface Typeface { get; set; }

        public Color CurrentTextColor { get; private set; } = Color.Black;

        public ColorStateList TextColors { get; private set; }

        public Color CurrentHintTextColor { get; private set; } = Color.Gray;

        public Color LinkTextColor { get; private set; }

        public Color HighlightColor { get; private set; }

        public bool IsCursorVisible { get; private set; } = true;

        /// <summary>Stand-in: the style resource last given to SetTextAppearance (0 if none).</summary>
        public int TextAppearanceResId { get; private set; }

        public int MaxLines { get; set; } = int.MaxValue;

        public float LineSpacingExtra { get; private set; }

        public float LineSpacingMultiplier { get; private set; } = 1f;

        /// <summary>
        /// These equal the padding alone in this stub; Android also adds the space taken by
        /// compound drawables.
        /// </summary>
        public int TotalPaddingLeft => PaddingLeft;
        public int TotalPaddingTop => PaddingTop;
        public int TotalPaddingRight => PaddingRight;
        public int TotalPaddingBottom => PaddingBottom;

        /// <summary>Where the characters sit (see Android.Text.Layout: a plain grid, since nothing is drawn).</summary>
        public Android.Text.Layout Layout => new Android.Text.Layout(_text, TextSize);

        public void SetText(string text) => Text = text;

        public void SetText(ICharSequence text) => TextFormatted = text;

        /// <summary>
        /// The buffer type is ignored here; on Android it decides whether the stored text becomes
        /// spannable or editable.
        /// </summary>
        public void SetText(ICharSequence text, BufferType type) => TextFormatted = text;

        public void SetText(int resid) => Text = Context.Resources.GetString(resid);

        /// <summary>
        /// Append replaces the whole text in this stub, so watchers see a change from position 0
        /// and spans are dropped; Android appends to the existing editable, keeps its spans and
        /// reports the change at the old end.
        /// </summary>
        public void Append(string text) => Text = _text + text;

        public void SetTextColor(Color color)
        {
            CurrentTextColor = color;
            TextColors = null;
        }

        /// <summary>
        /// CurrentTextColor keeps its old value in this stub; Android sets it from the list's color
        /// for the view's current state.
        /// </summary>
        public void SetTextColor(ColorStateList colors) => TextColors = colors;

        public void SetHintTextColor(Color color) => CurrentHintTextColor = color;

        public void SetLinkTextColor(Color color) => LinkTextColor = color;

        public void SetHighlightColor(Color color) => HighlightColor = color;

        public void SetCursorVisible(bool visible) => IsCursorVisible = visible;

        /// <summary>
        /// The unit is ignored here and the size is stored as given; Android converts it to pixels
        /// by the unit, and TextSize then reports pixels.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = size;

        public void SetTypeface(Typeface tf) => Typeface = tf;

        public void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = Typeface.Create(tf, style);

        /// <summary>
        /// Only the resource id is kept in this stub; Android applies the style's text attributes,
        /// such as color and size.
        /// </summary>
        public void SetTextAppearance(int resId) => TextAppearanceResId = resId;

        public void SetTextAppearance(Context context, int resId) => TextAppearanceResId = resId;

        public void SetLineSpacing(float add, float mult)
        {
            LineSpacingExtra = add;
            LineSpacingMultiplier = mult;
        }

        public void SetMaxLines(int maxLines) => MaxLines = maxLines;

        /// <summary>
        /// Only MaxLines is set in this stub; Android fixes both the minimum and the maximum line
        /// count, so the view is exactly that many lines tall.
        /// </summary>
        public void SetLines(int lines) => MaxLines = lines;

        public void SetSingleLine(bool singleLine) => MaxLines = singleLine ? 1 : int.MaxValue;

        public void AddTextChangedListener(ITextWatcher watcher)
        {
            if (watcher != null)
                _watchers.Add(watcher);
        }

        public void RemoveTextChangedListener(ITextWatcher watcher) => _watchers.Remove(watcher);

        /// <summary>The keyboard's action key was pressed: the EditorAction handlers go first; then Next moves the focus on and Done closes the keyboard.</summary>
        public virtual void OnEditorAction(ImeAction actionCode)
        {
            var handler = EditorAction;
            if (handler != null)
            {
                var args = new EditorActionEventArgs(false, actionCode, null);
                handler(this, args);
                if (args.Handled)
                    return;
            }
            switch (actionCode)
            {
                case ImeAction.Next:
                    // The next view is found in tree order among visible, focusable and enabled
                    // views; Android's forward focus search can also follow nextFocusForward and
                    // the views' positions.
                    FindNextFocusable()?.RequestFocus();
                    break;
                case ImeAction.Done:
                    if (InputMethodManager.IsSoftInputShown && InputMethodManager.SoftInputTarget == this)
                        InputMethodManager.DismissSoftInput();
                    break;
            }
        }

        /// <summary>Stand-in: taps the link (ClickableSpan) whose text or URL matches; false if there is none.</summary>
        public bool ClickLink(string textOrUrl)
        {
            if (!(_formatted is ISpanned spanned))
                return false;
            foreach (var span in spanned.GetSpans(0, spanned.Length(), Class.FromType(typeof(ClickableSpan))).Cast<ClickableSpan>())
            {
                var start = spanned.GetSpanStart(span);
                var end = spanned.GetSpanEnd(span);
                var linkText = _text.Substring(start, end - start);
                var url = (span as URLSpan)?.URL ?? LinkUrl(spanned, start, end);
                if (textOrUrl == null || string.Equals(linkText.Trim(), textOrUrl.Trim(), StringComparison.OrdinalIgnoreCase) || url == textOrUrl)
                {
                    span.OnClick(this);
                    return true;
                }
            }
            return false;
        }

        /// <summary>Stand-in: the links of the text (text shown, and URL when there is one), for a host to list.</summary>
        public IReadOnlyList<(string Text, string Url)> Links
        {
            get
            {
                if (!(_formatted is ISpanned spanned))
                    return Array.Empty<(string, string)>();
                return spanned.GetSpans(0, spanned.Length(), Class.FromType(typeof(ClickableSpan)))
                    .Select(span =>
                    {
                        var start = spanned.GetSpanStart(span);
                        var end = spanned.GetSpanEnd(span);
                        return (_text.Substring(start, end - start), (span as URLSpan)?.URL ?? LinkUrl(spanned, start, end));
                    })
                    .ToList();
            }
        }

        private static string LinkUrl(ISpanned spanned, int start, int end) =>
            spanned.GetSpans(start, end, Class.FromType(typeof(URLSpan))).OfType<URLSpan>().FirstOrDefault()?.URL;

        public override bool OnTouchEvent(MotionEvent e)
        {
            var handled = base.OnTouchEvent(e);
            if (Enabled && MovementMethod != null && _formatted is ISpannable spannable)
                handled |= MovementMethod.OnTouchEvent(this, spannable, e);
            if (Enabled && e.Action == MotionEventActions.Up && IsEditable && IsFocused)
                new InputMethodManager().ShowSoftInput(this, ShowFlags.Implicit);
            return handled;
        }

        /// <summary>Whether the person can type into it (EditText).</summary>
        private protected virtual bool IsEditable => false;

        private View FindNextFocusable()
        {
            var candidates = new List<View>();
            Collect(RootView, candidates);
            var index = candidates.IndexOf(this);
            return index >= 0 && index + 1 < candidates.Count ? candidates[index + 1] : null;
        }

        private static void Collect(View view, List<View> into)
        {
            if (view.Visibility != ViewStates.Visible)
                return;
            if (view.Focusable && view.Enabled)
                into.Add(view);
            if (view is ViewGroup group)
                for (var i = 0; i < group.ChildCount; i++)
                    Collect(group.GetChildAt(i), into);
        }

        private void ChangeText(string text, ICharSequence formatted)
        {
            var old = _text;
            // Setting text equal to the current text raises no events in this stub; Android's
            // setText notifies text watchers on every call.
            if (old == text)
            {
                _formatted = formatted;
                return;
            }
            var oldFormatted = TextFormatted;
            foreach (var watcher in _watchers.ToArray())
                watcher.BeforeTextChanged(oldFormatted, 0, old.Length, text.Length);
            BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(old, 0, old.Length, text.Length));
            _text = text;
            _formatted = formatted;
            var newFormatted = TextFormatted;
            foreach (var watcher in _watchers.ToArray())
                watcher.OnTextChanged(newFormatted, 0, old.Length, text.Length);
            TextChanged?.Invoke(this, new TextChangedEventArgs(text, 0, old.Length, text.Length));
            OnTextChanged(newFormatted, 0, old.Length, text.Length);
            var editable = EditableText;
            foreach (var watcher in _watchers.ToArray())
                watcher.AfterTextChanged(editable);
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(editable));
            OnStateChanged(nameof(Text));
            OnStateChanged(nameof(TextFormatted));
        }

        protected virtual void OnTextChanged(ICharSequence text, int start, int lengthBefore, int lengthAfter)
        {
        }

        private void ReadTextAttributes(Context context, IAttributeSet attrs)
        {
            var text = AttributeReader.Text(context, attrs, "text");
            if (text != null)
                _text = text;
            _hint = AttributeReader.Text(context, attrs, "hint") ?? _hint;
            var inputType = AttributeReader.Raw(attrs, "inputType");
            if (inputType != null)
                InputType = ParseInputType(inputType);
            var imeOptions = AttributeReader.Raw(attrs, "imeOptions");
            if (imeOptions != null)
                ImeOptions = imeOptions.Contains("actionNext") ? ImeAction.Next
                    : imeOptions.Contains("actionDone") ? ImeAction.Done
                    : imeOptions.Contains("actionGo") ? ImeAction.Go
                    : imeOptions.Contains("actionSearch") ? ImeAction.Search
                    : imeOptions.Contains("actionSend") ? ImeAction.Send
                    : ImeAction.Unspecified;
        }

        private static InputTypes ParseInputType(string value)
        {
            var result = InputTypes.Null;
            foreach (var part in value.Split('|').Select(p => p.Trim()))
            {
                switch (part)
                {
                    case "text": result |= InputTypes.ClassText; break;
                    case "textPassword": result |= InputTypes.ClassText | InputTypes.TextVariationPassword; break;
                    case "textVisiblePassword": result |= InputTypes.ClassText | InputTypes.TextVariationVisiblePassword; break;
                    case "textEmailAddress": result |= InputTypes.ClassText | InputTypes.TextVariationEmailAddress; break;
                    case "textPersonName": result |= InputTypes.ClassText | InputTypes.TextVariationPersonName; break;
                    case "textCapWords": result |= InputTypes.ClassText | InputTypes.TextFlagCapWords; break;
                    case "textCapCharacters": result |= InputTypes.ClassText | InputTypes.TextFlagCapCharacters; break;
                    case "textCapSentences": result |= InputTypes.ClassText | InputTypes.TextFlagCapSentences; break;
                    case "textMultiLine": result |= InputTypes.ClassText | InputTypes.TextFlagMultiLine; break;
                    case "textNoSuggestions": result |= InputTypes.ClassText | InputTypes.TextFlagNoSuggestions; break;
                    case "number": result |= InputTypes.ClassNumber; break;
                    case "numberPassword": result |= InputTypes.ClassNumber | InputTypes.NumberVariationPassword; break;
                    case "phone": result |= InputTypes.ClassPhone; break;
                    case "date": result |= InputTypes.ClassDatetime | InputTypes.DatetimeVariationDate; break;
                    case "datetime": result |= InputTypes.ClassDatetime; break;
                }
            }
            return result;
        }

        public enum BufferType
        {
            Normal = 0,
            Spannable = 1,
            Editable = 2,
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e)
            {
                Handled = handled;
                ActionId = actionId;
                Event = e;
            }

            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }
    }
}
