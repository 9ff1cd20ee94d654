/*
 * Holds Medicare details for the OCR result and checks them, leaving both consent and date of
 * birth out of the check.
 */
using System.Linq;

namespace pribeRel.Presentation.Contract.Steps.Medicare
{
    public class MedicareDocumentOCRResultModel : MedicareDocumentViewModel
    {
        public MedicareDocumentOCRResultModel(INavigationMediator navigationMediator) : base(navigationMediator)
        {
        }

        public bool IsReviewValid()
        {
            var isValid = true;

            // Uses &= rather than a short-circuit, so every remaining input still runs IsValid
            // after one fails; with no inputs the result stays true.
            foreach (var input in Inputs.Where(input => input.MetaData != InputMetaData.Consent && input.MetaData != InputMetaData.DateOfBirth))
            {
                var inputValid = input.IsValid(isValid);
                isValid &= inputValid;
            }

            return isValid;
        }
    }
}
