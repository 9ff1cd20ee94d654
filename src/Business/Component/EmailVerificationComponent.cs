/*
 * Drives the email verification step through three independent calls, each resolving its own link
 * specification through the base class FindLink before using a repository. Submitting a code and
 * resending one go through create calls, while changing the email issues a delete on the task link
 * and returns a different response model.
 */
namespace pribeRel.Business.Component
{
    using AutoMapper;
    using pribeRel.Business.Contract;
    using pribeRel.Business.Contract.Common.Application;
    using pribeRel.Business.Contract.Common.Process;
    using pribeRel.Business.Contract.Component;
    using pribeRel.Business.Contract.Model;
    using pribeRel.Business.Repository;
    using pribeRel.Business.Specification.Link;
    using pribeRel.Business.Specification.Link.Variation;
    using pribeRel.Services.Uri.Contract;
    using System.Threading.Tasks;

    public class EmailVerificationComponent : BaseComponent, IEmailVerificationComponent
    {
        private readonly IUriService _uriService;
        private readonly IRepository<CaptureEmailVerificationModel, EmailVerificationResponseModel> _emailRepository;
        /// <summary>
        /// Two repositories share EmptyRequestModel as their request type and differ only in
        /// response model, so the repository a method uses decides the shape of its result.
        /// </summary>
        private readonly IRepository<EmptyRequestModel, PoiResponseModel> _taskRepository;
        private readonly IRepository<EmptyRequestModel, BusinessTaskResponseModel> _taskCloneRepository;
        private readonly IMapper _mapper;

        public EmailVerificationComponent(
            IUriService uriService,
            IApplication application,
            IMapper mapper,
            IRepository<CaptureEmailVerificationModel, EmailVerificationResponseModel> emailRepository,
            IRepository<EmptyRequestModel, PoiResponseModel> taskRepository,
            IRepository<EmptyRequestModel, BusinessTaskResponseModel> taskCloneRepository) : base(application, mapper)
        {
            _uriService = uriService;
            _emailRepository = emailRepository;
            _taskRepository = taskRepository;
            _taskCloneRepository = taskCloneRepository;
            _mapper = mapper;
        }

        public async Task<BusinessResult<PoiResponseModel>> ChangeEmailAsync()
        {
            var link = FindLink(new ChangeEmailLinkSpecification(_uriService));
            // Changing the email is a delete on the resolved link; no body is sent, and the caller
            // gets the PoiResponseModel result back.
            return await _taskRepository.DeleteAsync(link);
        }

        public async Task<BusinessResult<BusinessTaskResponseModel>>
            ResendEmailVerificationCodeAsync()
        {
            var link = FindLink(new ResendEmailVerificationLinkSpecification(_uriService));
            // A new EmptyRequestModel fills the create call's body parameter; the resend carries
            // no data of its own.
            return await _taskCloneRepository.CreateAsync(new EmptyRequestModel(), link);
        }

        public async Task<BusinessResult<EmailVerificationResponseModel>>
            SubmitEmailVerificationAsync(CaptureEmailVerificationModel model)
        {
            var link = FindLink(new EmailVerificationLinkSpecification(_uriService));
            // The captured verification model is posted as is, and the result comes back wrapping
            // EmailVerificationResponseModel.
            return await _emailRepository.CreateAsync(model, link);
        }
    }
}
