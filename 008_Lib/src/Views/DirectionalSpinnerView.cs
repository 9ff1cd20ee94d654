using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace pribeRel.Droid.Views
{
    /// <summary>
    /// A drop-down with its directions: a title, a line of directions (the input's <c>DirectionalText</c>, e.g. "Choose
    /// the number next to your name."), a <see cref="Spinner"/> and an error line, read by accessibility services in that
    /// order. The layouts give it no children, so it builds its parts itself (a Spinner given as an XML child is taken
    /// over instead). A step screen binds it with
    /// <c>IBindingContainer.Bind(MultipleChoiceInput&lt;string&gt;, DirectionalSpinnerView)</c>, which works on
    /// <see cref="TitleLabel"/>, <see cref="DirectionsLabel"/>, <see cref="InputSpinner"/> and <see cref="ErrorLabel"/>.
    /// </summary>
    public class DirectionalSpinnerView : LinearLayout
    {
        private TextView _titleLabel;
        private TextView _directionsLabel;
        private Spinner _inputSpinner;
        private TextView _errorLabel;
        private bool _built;

        public DirectionalSpinnerView(Context context) : base(context)
        {
            Orientation = Orientation.Vertical;
            Build();
        }

        public DirectionalSpinnerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Orientation = Orientation.Vertical;
            if (attrs == null)
                Build();
        }

        public DirectionalSpinnerView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Orientation = Orientation.Vertical;
            if (attrs == null)
                Build();
        }

        /// <summary>The title above the drop-down (the input's label).</summary>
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

        /// <summary>The drop-down itself.</summary>
        public Spinner InputSpinner
        {
            get
            {
                Build();
                return _inputSpinner;
            }
        }

        /// <summary>The error line below the drop-down (the input's validation message).</summary>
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

        private void Build()
        {
            if (_built)
                return;
            _built = true;

            for (var i = 0; i < ChildCount && _inputSpinner == null; i++)
                _inputSpinner = GetChildAt(i) as Spinner;
            if (_inputSpinner == null)
            {
                _inputSpinner = new Spinner(Context);
                AddView(_inputSpinner);
            }
            if (_inputSpinner.Id == NoId)
                _inputSpinner.Id = GenerateViewId();

            _titleLabel = new TextView(Context) { Id = GenerateViewId() };
            AddView(_titleLabel, 0);
            _directionsLabel = new TextView(Context) { Id = GenerateViewId() };
            AddView(_directionsLabel, 1);

            _errorLabel = new TextView(Context) { Id = GenerateViewId() };
            AddView(_errorLabel);

            View[] readOrder = { _titleLabel, _directionsLabel, _inputSpinner, _errorLabel };
            for (var i = 0; i < readOrder.Length - 1; i++)
            {
                readOrder[i].AccessibilityTraversalBefore = readOrder[i + 1].Id;
                readOrder[i + 1].AccessibilityTraversalAfter = readOrder[i].Id;
            }
        }
    }
}
