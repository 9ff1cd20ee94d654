/*
 * Declares the callbacks that the OCR driver licence view model binds to its Submit, Scan again,
 * Cancel and Help buttons.
 */
namespace pribeRel.Presentation.Contract.Steps.DriverLicence
{
    public abstract class DriverLicenceDocumentOCREditStep : StepBase<DriverLicenceDocumentOCRViewModel>
    {
        public abstract void OnSubmit();
        public abstract void OnCancel();
        public abstract void OnBack();
        public abstract void OnBrowseClicked();
    }
}
