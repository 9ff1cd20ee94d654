/*
 * Holds driver licence fields and starts from the base's blank inputs; the review view model
 * copies its values from this model. Its validation walks every input except consent, so consent
 * is not needed to pass.
 */
using System.Linq;

namespace pribeRel.Presentation.Contract.Steps.DriverLicence
{
    public class DriverLicenceDocumentOCRResultModel : DriverLicenceDocumentViewModel
    {
        public DriverLicenceDocumentOCRResultModel(INavigationMediator navigationMediator) : base(navigationMediator) { }

        public bool IsReviewValid()
        {
            var isValid = true;
            var inputs = Inputs.Where(input => input.MetaData != InputMetaData.Consent);

            foreach (var input in inputs)
            {
                // The running result so far is passed into each check, and every input is still
                // checked after one fails.
                var inputValid = input.IsValid(isValid);
                isValid &= inputValid;
            }

            return isValid;
        }
    }
}
