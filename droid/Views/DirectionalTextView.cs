using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace pribeRel.Droid.Views
{
    /// <summary>
    /// A text field with its directions (see <see cref="DirectionalView"/>): the field is an <see cref="EditText"/> with
    /// the id <c>@id/TextField</c>, given in a layout as the view's XML child
    /// (<c>&lt;EditText android:id="@+id/TextField"/&gt;</c>).
    /// <para>
    /// A step screen binds it with <c>IBindingContainer.Bind(FormInput&lt;string&gt;, DirectionalTextView)</c>, which works
    /// on <see cref="DirectionalView.TitleLabel"/> (Label), <see cref="DirectionalView.DirectionsLabel"/> (DirectionalText),
    /// <see cref="InputTextField"/> (Value, Placeholder) and <see cref="DirectionalView.ErrorLabel"/> (the validation message).
    /// </para>
    /// </summary>
    public class DirectionalTextView : DirectionalView
    {
        private EditText _inputTextField;

        public DirectionalTextView(Context context) : base(context)
        {
        }

        public DirectionalTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public DirectionalTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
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

        protected override View BuildInput()
        {
            // The field is looked up by id first, then as the first direct EditText child.
            _inputTextField = FindViewById<EditText>(Resource.Id.TextField) ?? FirstChild<EditText>();
            if (_inputTextField == null)
            {
                // A field made in code gets the same id, so lookups by @id/TextField find it too.
                _inputTextField = new EditText(Context) { Id = Resource.Id.TextField };
                AddView(_inputTextField);
            }
            else if (_inputTextField.Id == NoId)
            {
                // A field taken over without an id gets @id/TextField, so the read-order links
                // that use its Id work.
                _inputTextField.Id = Resource.Id.TextField;
            }

            return _inputTextField;
        }
    }
}
