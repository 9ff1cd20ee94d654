/*
 * Common base for OCR review cells: each subclass binds its views to an input in AttachBindings.
 * DetachBindings does nothing unless a subclass overrides it to remove listeners.
 */
using AndroidX.RecyclerView.Widget;
using Android.Views;
using pribeRel.Presentation.Contract.Inputs;

namespace pribeRel.Droid.Steps.OCRReview
{
    public abstract class OCRReviewViewHolder : RecyclerView.ViewHolder, IOCRReviewViewHolder
    {
        protected OCRReviewViewHolder(IStepActivity context, View itemView)
            : base(itemView)
        {
        }

        public abstract void AttachBindings(IInput input);

        public virtual void DetachBindings()
        {
            // Override this to cleanup bindings if required
        }
    }
}
