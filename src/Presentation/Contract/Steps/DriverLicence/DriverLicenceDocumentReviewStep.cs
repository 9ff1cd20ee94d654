/*
 * Declares the callbacks that the driver licence review view model binds to its Submit, Scan
 * again, Back, Cancel and Edit buttons.
 */
namespace pribeRel.Presentation.Contract.Steps.DriverLicence
{
    public abstract class DriverLicenceDocumentReviewStep : StepBase<DriverLicenceDocumentReviewViewModel>
    {
        public abstract void OnSubmit();
        public abstract void OnCancel();
        public abstract void OnBack();
        public abstract void OnEdit();
    }
}
