/*
 * Declares the review screen callbacks; it has OnEdit in place of the edit steps' OnBrowseClicked.
 */
namespace pribeRel.Presentation.Contract.Steps.Medicare
{
    public abstract class MedicareDocumentReviewStep : StepBase<MedicareDocumentReviewViewModel>
    {
        public abstract void OnSubmit();
        public abstract void OnCancel();
        public abstract void OnBack();
        public abstract void OnEdit();
    }
}
