using System.Threading.Tasks;
using AutoMapper;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Business.Repository;

namespace pribeRel.Business.Component
{
    /// <summary>
    /// Changes the identity's email address within an email variation: each step follows the link
    /// the previous response gave (submit the new address, resend or verify its code, cancel).
    /// </summary>
    public class UpdateEmailComponent : BaseComponent, IUpdateEmailComponent
    {
        /// <summary>
        /// Resend and cancel send an empty body. The link alone says which variation they act on.
        /// </summary>
        private readonly IRepository<CaptureUpdateEmailModel, UpdateEmailTaskResponseModel> _updateEmailRepository;
        private readonly IRepository<EmptyRequestModel, UpdateEmailTaskResponseModel> _resendEmailVerificationRepository;
        private readonly IRepository<CaptureVerifyUpdateEmailModel, CaptureVerifyUpdateEmailResponseModel> _verifyUpdateEmailRepository;
        private readonly IRepository<EmptyRequestModel, CancelVerifyEmailResponseModel> _cancelUpdateEmailRepository;

        public UpdateEmailComponent(
            IApplication application,
            IMapper mapper,
            IRepository<CaptureUpdateEmailModel, UpdateEmailTaskResponseModel> updateEmailRepository,
            IRepository<EmptyRequestModel, UpdateEmailTaskResponseModel> resendEmailVerificationRepository,
            IRepository<CaptureVerifyUpdateEmailModel, CaptureVerifyUpdateEmailResponseModel> verifyUpdateEmailRepository,
            IRepository<EmptyRequestModel, CancelVerifyEmailResponseModel> cancelUpdateEmailRepository) : base(application, mapper)
        {
            _updateEmailRepository = updateEmailRepository;
            _resendEmailVerificationRepository = resendEmailVerificationRepository;
            _verifyUpdateEmailRepository = verifyUpdateEmailRepository;
            _cancelUpdateEmailRepository = cancelUpdateEmailRepository;
        }

        /// <summary>
        /// The link is the submit link of the previous response.
        /// </summary>
        public async Task<BusinessResult<UpdateEmailTaskResponseModel>> UpdateEmailAsync(CaptureUpdateEmailModel model, ResourceLink link)
        {
            return await _updateEmailRepository.CreateAsync(model, link);
        }

        public async Task<BusinessResult<UpdateEmailTaskResponseModel>> ResendEmailVerificationCodeAsync(ResourceLink link)
        {
            return await _resendEmailVerificationRepository.CreateAsync(new EmptyRequestModel(), link);
        }

        public async Task<BusinessResult<CaptureVerifyUpdateEmailResponseModel>> SubmitEmailVerificationAsync(CaptureVerifyUpdateEmailModel model, ResourceLink link)
        {
            // Submits the code sent to the new address, on the verify link of the previous
            // response.
            return await _verifyUpdateEmailRepository.CreateAsync(model, link);
        }

        /// <summary>
        /// Cancels the verification of the new address so that another address can be submitted (the response's submit link).
        /// </summary>
        public async Task<BusinessResult<CancelVerifyEmailResponseModel>> ChangeUpdateEmailAsync(ResourceLink link)
        {
            // This is the same call as CancelUpdateEmailAsync. Which outcome follows depends only
            // on the link passed in.
            return await _cancelUpdateEmailRepository.DeleteAsync(link);
        }

        /// <summary>
        /// Cancels the verification of the new address and with it the change of email.
        /// </summary>
        public async Task<BusinessResult<CancelVerifyEmailResponseModel>> CancelUpdateEmailAsync(ResourceLink link)
        {
            return await _cancelUpdateEmailRepository.DeleteAsync(link);
        }
    }
}
