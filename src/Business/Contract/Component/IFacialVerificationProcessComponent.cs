/*
 * Starts a facial verification process from a request model, and validates a facial verification
 * token against a caller-supplied ResourceLink. Both calls are async and wrap their responses in
 * BusinessResult.
 */
using System.Threading.Tasks;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Model.FacialVerification;

namespace pribeRel.Business.Contract.Component
{
    public interface IFacialVerificationProcessComponent
    {
        Task<BusinessResult<FacialVerificationProcessBusinessResponseModel>> StartFacialVerificationProcessAsync(FacialVerificationProcessBusinessRequestModel model);
        Task<BusinessResult<FacialVerificationValidationBusinessResponseModel>> ValidateFacialVerificationTokenAsync(FacialVerificationValidationBusinessRequestModel request, ResourceLink link);
    }
}
