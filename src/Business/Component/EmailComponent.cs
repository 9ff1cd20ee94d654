/*
 * Submits a captured email address: SubmitEmailAsync resolves the email link specification through
 * the base class FindLink, posts the model with the email repository and returns its task-response
 * BusinessResult unchanged.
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
    using pribeRel.Services.Uri.Contract;
    using System.Threading.Tasks;

    public class EmailComponent : BaseComponent, IEmailComponent
    {
        private readonly IUriService _uriService;
        private readonly IRepository<CaptureEmailModel,
            BusinessTaskResponseModel> _emailRepository;

        public EmailComponent(
            IUriService uriService,
            IApplication application,
            IMapper mapper,
            IRepository<CaptureEmailModel,BusinessTaskResponseModel> emailRepository) : base(application, mapper)
        {
            _uriService = uriService;
            _emailRepository = emailRepository;
        }

        public async Task<BusinessResult<BusinessTaskResponseModel>>
            SubmitEmailAsync(CaptureEmailModel model)
        {
            // The specification is built on each call from the URI service, so the link reflects
            // whatever the service and base class resolve at that moment.
            var resourceLink = FindLink(new EmailLinkSpecification(_uriService));
            return await _emailRepository.CreateAsync(model, resourceLink);
        }
    }
}
