/*
 * Shows a review list input as read-only text: a FormInput<string> is bound through the hosting
 * activity to a title and a value label, and other input types are left unbound. It adds no
 * listeners of its own, so the base DetachBindings has nothing to undo.
 */
using Android.Views;
using Android.Widget;
using pribeRel.Application;
using pribeRel.Presentation.Contract.Inputs;

namespace pribeRel.Droid.Steps.OCRReview
{
    public class OCRReviewInputViewHolder : OCRReviewViewHolder
    {
        private readonly TextView _title;
        private readonly TextView _description;

        protected IStepActivity _context;

        public OCRReviewInputViewHolder(IStepActivity context, View itemView)
            : base(context, itemView)
        {
            _title = itemView.FindViewById<TextView>(Resource.Id.OCRReview_Title);
            _description = itemView.FindViewById<TextView>(Resource.Id.OCRReview_Value);
            _context = context;
        }

        public override void AttachBindings(IInput input)
        {
            if (input is FormInput<string> formInput)
            {
                _context.Bind(formInput, _description, _title);
            }
        }
    }
}
