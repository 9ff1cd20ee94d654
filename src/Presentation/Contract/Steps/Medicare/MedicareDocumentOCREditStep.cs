/*
 * Declares the callbacks that MedicareDocumentOCRViewModel binds; OnBack drives its Scan again
 * button.
 */
namespace pribeRel.Presentation.Contract.Steps.Medicare
{
    public abstract class MedicareDocumentOCREditStep : StepBase<MedicareDocumentOCRViewModel>
    {
        public abstract void OnSubmit();
        public abstract void OnCancel();
        public abstract void OnBack();
        public abstract void OnBrowseClicked();
    }
}
