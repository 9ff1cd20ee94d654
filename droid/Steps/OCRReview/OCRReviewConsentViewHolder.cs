/*
 * Binds a checkbox cell in the OCR review list to a ConsentInput by passing the checkbox, its
 * error label and its title to the hosting activity's Bind. Inputs of any other type are left
 * unbound, and detaching falls back to the base holder's DetachBindings.
 */
using Android.Views;
using Android.Widget;
using pribeRel.Application;
using pribeRel.Presentation.Contract.Inputs;

namespace pribeRel.Droid.Steps.OCRReview
{
    public class OCRReviewConsentViewHolder : OCRReviewViewHolder
    {
        private readonly CheckBox _consent;
        private readonly TextView _title;
        private readonly TextView _error;

        protected IStepActivity _context;

        public OCRReviewConsentViewHolder(IStepActivity context, View itemView)
            : base(context, itemView)
        {
            _consent = itemView.FindViewById<CheckBox>(Resource.Id.ConsentCheckbox);
            _title = itemView.FindViewById<TextView>(Resource.Id.ConsentTitle);
            _error = itemView.FindViewById<TextView>(Resource.Id.ConsentError);
            _context = context;
        }

        public override void AttachBindings(IInput input)
        {
            if (input is ConsentInput consentInput)
            {
                Bind(consentInput, _consent, _error, _title);
            }
        }

        /// <summary>
        /// Routes to the activity's Bind overload that takes a BooleanInput and a CompoundButton.
        /// </summary>
        private void Bind(BooleanInput input, CompoundButton switchField, TextView errorLabel, TextView titleView)
        {
            _context.Bind(input, switchField, errorLabel, titleView);
        }
    }
}
