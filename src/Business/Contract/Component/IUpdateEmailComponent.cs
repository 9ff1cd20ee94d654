/*
 * Asynchronous email update steps, each addressed by a ResourceLink: submit the new email, resend
 * or submit the verification code, change it, or cancel. Resend returns the same model as the
 * initial update, and change and cancel both return CancelVerifyEmailResponseModel.
 */
using System.Threading.Tasks;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Model;

namespace pribeRel.Business.Contract.Component
{
    public interface IUpdateEmailComponent
    {
        Task<BusinessResult<UpdateEmailTaskResponseModel>> UpdateEmailAsync(CaptureUpdateEmailModel model, ResourceLink link);
        Task<BusinessResult<UpdateEmailTaskResponseModel>> ResendEmailVerificationCodeAsync(ResourceLink link);
        Task<BusinessResult<CaptureVerifyUpdateEmailResponseModel>> SubmitEmailVerificationAsync(CaptureVerifyUpdateEmailModel model, ResourceLink link);
        Task<BusinessResult<CancelVerifyEmailResponseModel>> ChangeUpdateEmailAsync(ResourceLink link);
        Task<BusinessResult<CancelVerifyEmailResponseModel>> CancelUpdateEmailAsync(ResourceLink link);
    }
}
