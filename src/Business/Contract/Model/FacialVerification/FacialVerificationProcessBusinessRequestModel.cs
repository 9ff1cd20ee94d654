/*
 * Request to start facial verification, carrying only whether the person consented.
 */
namespace pribeRel.Business.Contract.Model.FacialVerification
{
    public class FacialVerificationProcessBusinessRequestModel
    {
        public bool ConsentProvided { get; }

        public FacialVerificationProcessBusinessRequestModel(bool consentProvided)
        {
            ConsentProvided = consentProvided;
        }
    }
}
