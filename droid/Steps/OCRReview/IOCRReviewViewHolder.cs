/*
 * Lets a view holder attach its bindings to an input and later detach them.
 */
using pribeRel.Presentation.Contract.Inputs;

namespace pribeRel.Droid.Steps.OCRReview
{
    public interface IOCRReviewViewHolder
    {
        void AttachBindings(IInput input);
        void DetachBindings();
    }
}
