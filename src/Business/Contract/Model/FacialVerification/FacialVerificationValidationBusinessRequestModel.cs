/*
 * Request to validate a facial verification, carrying the validation token as given, without
 * checks.
 */
namespace pribeRel.Business.Contract.Model.FacialVerification
{
    public class FacialVerificationValidationBusinessRequestModel
    {
        public string ValidationToken { get; }

        public FacialVerificationValidationBusinessRequestModel(string validationToken)
        {
            ValidationToken = validationToken;
        }
    }
}
