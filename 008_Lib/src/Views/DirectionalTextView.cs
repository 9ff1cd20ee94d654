using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace pribeRel.Droid.Views
{
    /// <summary>
    /// A text field with its directions: a title, a line of directions (the input's <c>DirectionalText</c>, e.g.
    /// "Enter 10 numbers."), the field (an <see cref="EditText"/> with the id <c>@id/TextField</c>) and an error line,
    /// read by accessibility services in that order (title, directions, field, error).
    /// <para>
    /// In a layout the field is given as the view's XML child (<c>&lt;EditText android:id="@+id/TextField"/&gt;</c>);
    /// the view takes it over in <see cref="OnFinishInflate"/> and builds the title, the directions and the error line
    /// around it. Made in code (or inflated without a child) it builds the field too.
    /// </para>
    /// <para>
    /// A step screen binds it with <c>IBindingContainer.Bind(FormInput&lt;string&gt;, DirectionalTextView)</c>, which works
    /// on <see cref="TitleLabel"/> (Label), <see cref="DirectionsLabel"/> (DirectionalText), <see cref="InputTextField"/>
    /// (Value, Placeholder) and <see cref="ErrorLabel"/> (the validation message).
    /// </para>
    /// </summary>
    public class DirectionalTextView : LinearLayout
    {
        private TextView _titleLabel;
        private TextView _directionsLabel;
        private EditText _inputTextField;
        private TextView _errorLabel;
        private bool _built;

        public DirectionalTextView(Context context) : base(context)
        {
            Orientation = Orientation.Vertical;
            Build();
        }

        public DirectionalTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Orientation = Orientation.Vertical;
            if (attrs == null)
                Build();
        }

        public DirectionalTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Orientation = Orientation.Vertical;
            if (attrs == null)
                Build();
        }

        /// <summary>The title above the field (the input's label).</summary>
        public TextView TitleLabel
        {
            get
            {
                Build();
                return _titleLabel;
            }
        }

        /// <summary>The directions under the title (the input's DirectionalText).</summary>
        public TextView DirectionsLabel
        {
            get
            {
                Build();
                return _directionsLabel;
            }
        }

        /// <summary>The text field (<c>@id/TextField</c>).</summary>
        public EditText InputTextField
        {
            get
            {
                Build();
                return _inputTextField;
            }
        }

        /// <summary>The error line below the field (the input's validation message).</summary>
        public TextView ErrorLabel
        {
            get
            {
                Build();
                return _errorLabel;
            }
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            Build();
        }

        /// <summary>
        /// Takes over the views given in the layout and adds what is missing; a subclass adds its own parts in
        /// <see cref="OnBuild"/>. Runs once.
        /// </summary>
        private void Build()
        {
            if (_built)
                return;
            _built = true;

            _inputTextField = FindViewById<EditText>(Resource.Id.TextField) ?? FirstChild<EditText>();
            if (_inputTextField == null)
            {
                _inputTextField = new EditText(Context) { Id = Resource.Id.TextField };
                AddView(_inputTextField);
            }
            else if (_inputTextField.Id == NoId)
            {
                _inputTextField.Id = Resource.Id.TextField;
            }

            _titleLabel = new TextView(Context) { Id = GenerateViewId() };
            AddView(_titleLabel, 0);
            _directionsLabel = new TextView(Context) { Id = GenerateViewId() };
            AddView(_directionsLabel, 1);

            var extra = OnBuild();

            _errorLabel = new TextView(Context) { Id = GenerateViewId() };
            AddView(_errorLabel);

            if (extra != null)
                SetReadOrder(_titleLabel, _directionsLabel, _inputTextField, extra, _errorLabel);
            else
                SetReadOrder(_titleLabel, _directionsLabel, _inputTextField, _errorLabel);
        }

        /// <summary>
        /// Called once while the view builds itself, after the title and the field are in place; returns the view a
        /// subclass adds after the field (read after it), or null.
        /// </summary>
        protected virtual View OnBuild() => null;

        /// <summary>The first direct child of the given kind, if any.</summary>
        protected T FirstChild<T>() where T : View
        {
            for (var i = 0; i < ChildCount; i++)
            {
                if (GetChildAt(i) is T child)
                    return child;
            }

            return null;
        }

        /// <summary>Makes accessibility services read the given views one after the other.</summary>
        protected static void SetReadOrder(params View[] views)
        {
            for (var i = 0; i < views.Length - 1; i++)
            {
                views[i].AccessibilityTraversalBefore = views[i + 1].Id;
                views[i + 1].AccessibilityTraversalAfter = views[i].Id;
            }
        }
    }
}
