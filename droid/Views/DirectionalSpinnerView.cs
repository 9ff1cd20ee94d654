using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace pribeRel.Droid.Views
{
    /// <summary>
    /// A drop-down with its directions (see <see cref="DirectionalView"/>), e.g. "Choose the number next to your name."
    /// The layouts give it no children, so it builds its <see cref="Spinner"/> itself (a Spinner given as an XML child is
    /// taken over instead). A step screen binds it with
    /// <c>IBindingContainer.Bind(MultipleChoiceInput&lt;string&gt;, DirectionalSpinnerView)</c>, which works on
    /// <see cref="DirectionalView.TitleLabel"/>, <see cref="DirectionalView.DirectionsLabel"/>, <see cref="InputSpinner"/>
    /// and <see cref="DirectionalView.ErrorLabel"/>.
    /// </summary>
    public class DirectionalSpinnerView : DirectionalView
    {
        private Spinner _inputSpinner;

        public DirectionalSpinnerView(Context context) : base(context)
        {
        }

        public DirectionalSpinnerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public DirectionalSpinnerView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        /// <summary>The drop-down itself.</summary>
        public Spinner InputSpinner
        {
            get
            {
                // Views inflated from XML build only in OnFinishInflate, so reading this earlier
                // builds the view here instead. Build runs once, so this is cheap after that.
                Build();
                return _inputSpinner;
            }
        }

        protected override View BuildInput()
        {
            // A Spinner given as a direct XML child is taken over; otherwise one is made and
            // added.
            _inputSpinner = FirstChild<Spinner>();
            if (_inputSpinner == null)
            {
                _inputSpinner = new Spinner(Context);
                AddView(_inputSpinner);
            }
            // SetReadOrder links the views by Id, so the spinner must have a real id.
            if (_inputSpinner.Id == NoId)
                _inputSpinner.Id = GenerateViewId();

            return _inputSpinner;
        }
    }
}
