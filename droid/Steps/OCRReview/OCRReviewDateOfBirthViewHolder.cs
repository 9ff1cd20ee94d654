/*
 * Makes a date of birth cell in the OCR review list editable. Tapping or focusing the field asks
 * the date picker activity to show a picker for the bound input, and a BirthDateInput is bound to
 * the field, error label and title through the hosting activity. The click and focus listeners
 * belong to this holder and are replaced on each AttachBindings. DetachBindings removes them
 * before running the base cleanup.
 */
using System;
using Android.Views;
using Android.Widget;
using pribeRel.Application;
using pribeRel.Presentation.Contract.Inputs;

namespace pribeRel.Droid.Steps.OCRReview
{
    public class OCRReviewDateOfBirthViewHolder : OCRReviewViewHolder
    {
        private readonly IDatePickerActivity _activity;
        private readonly EditText _value;
        private readonly TextView _title;
        private readonly TextView _error;

        private EventHandler _dobClick;
        private EventHandler<View.FocusChangeEventArgs> _dobFocusChange;

        protected IStepActivity _context;

        public OCRReviewDateOfBirthViewHolder(IStepActivity context, View itemView, IDatePickerActivity datePickerActivity)
            : base(context, itemView)
        {
            _activity = datePickerActivity;
            _value = itemView.FindViewById<EditText>(Resource.Id.DOBTextField);
            _title = itemView.FindViewById<TextView>(Resource.Id.DOBTextFieldTitle);
            _error = itemView.FindViewById<TextView>(Resource.Id.DOBTextFieldError);
            _context = context;
        }

        public override void AttachBindings(IInput input)
        {
            // Dropping the previous listeners first stops repeated attaches from stacking several
            // listeners, such as the adapter binding once in OnBindViewHolder and again on window
            // attach. On the first call the fields are null and the removal does nothing.
            DetachBindings();

            // The lambdas capture this call's input, so a recycled holder opens the picker for its
            // new input rather than its old one. The listeners are added for any input type, while
            // the field binding below happens only for a BirthDateInput.
            _dobClick = (sender, args) => _activity.ShowDatePicker(input);
            _dobFocusChange = (sender, args) =>
            {
                if (args.HasFocus)
                    _activity.ShowDatePicker(input);
            };

            _value.Click += _dobClick;
            _value.FocusChange += _dobFocusChange;

            if (input is BirthDateInput dateInput)
            {
                Bind(dateInput, _value, _error, _title);
            }
        }

        public override void DetachBindings()
        {
            _value.Click -= _dobClick;
            _value.FocusChange -= _dobFocusChange;
            base.DetachBindings();
        }

        private void Bind(FormInput<string> input, EditText textField, TextView errorLabel, TextView titleLabel)
        {
            _context.Bind(input, textField, errorLabel, titleLabel);
        }
    }
}
