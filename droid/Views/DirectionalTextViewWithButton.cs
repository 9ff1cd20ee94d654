using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace pribeRel.Droid.Views
{
    /// <summary>
    /// A <see cref="DirectionalTextView"/> with an image button beside the field (<c>@id/input_image</c>; the Medicare
    /// name lines use it to add or remove a line). In a layout the field and the button are the view's XML children;
    /// made in code the view builds the button too. Read order: title, directions, field, button, error.
    /// </summary>
    public class DirectionalTextViewWithButton : DirectionalTextView
    {
        private ImageButton _inputButton;

        public DirectionalTextViewWithButton(Context context) : base(context)
        {
        }

        public DirectionalTextViewWithButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public DirectionalTextViewWithButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        /// <summary>The button beside the field (<c>@id/input_image</c>).</summary>
        public ImageButton InputButton
        {
            // Reading InputTextField runs Build, and Build fills _inputButton through OnBuild. The
            // field is never null once built, so the button is returned.
            get
            {
                // Touching a property of the base builds the view first.
                return InputTextField != null ? _inputButton : null;
            }
        }

        /// <summary>
        /// Build calls this after the title, directions and field are in place and before the error
        /// line. The returned button is read after the field.
        /// </summary>
        protected override View OnBuild()
        {
            // The button is looked up by id first, then as the first direct ImageButton child.
            _inputButton = FindViewById<ImageButton>(Resource.Id.input_image) ?? FirstChild<ImageButton>();
            if (_inputButton == null)
            {
                _inputButton = new ImageButton(Context) { Id = Resource.Id.input_image };
                // The button is appended after the field. Build appends the error line after it,
                // so the error line stays last.
                AddView(_inputButton);
            }
            else if (_inputButton.Id == NoId)
            {
                _inputButton.Id = Resource.Id.input_image;
            }

            return _inputButton;
        }
    }
}
