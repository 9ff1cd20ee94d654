/*
 * Three asynchronous email verification calls, each returning a BusinessResult. ChangeEmailAsync
 * yields a PoiResponseModel, the same type IPoiComponent.StartPoiAsync returns.
 */
using System.Threading.Tasks;
using pribeRel.Business.Contract.Model;

namespace pribeRel.Business.Contract.Component
{
    public interface IEmailVerificationComponent
    {
        Task<BusinessResult<EmailVerificationResponseModel>> SubmitEmailVerificationAsync(CaptureEmailVerificationModel model);
        Task<BusinessResult<BusinessTaskResponseModel>> ResendEmailVerificationCodeAsync();
        Task<BusinessResult<PoiResponseModel>> ChangeEmailAsync();
    }
}
