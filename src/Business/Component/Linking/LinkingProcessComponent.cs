/*
 * Reads or cancels the name linking process. Both methods find the process's link through the base
 * class with the same specification, so they always address the same resource. Reading sends that
 * link unchanged. Cancelling sends a copy of it that differs only in its verb.
 */
using System.Threading.Tasks;
using AutoMapper;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Business.Repository;
using pribeRel.Business.Specification.Link.Linking;
using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Component.Linking
{
    /// <summary>
    /// Reads or cancels the name linking process that the process's links lead to.
    /// </summary>
    public class LinkingProcessComponent : BaseComponent, ILinkingProcessComponent
    {
        private readonly IUriService _uriService;
        private readonly IRepository<EmptyRequestModel, GetLinkingProcessBusinessResponseModel> _linkingProcessRepository;

        public LinkingProcessComponent(
            IApplication application,
            IMapper mapper,
            IUriService uriService,
            IRepository<EmptyRequestModel, GetLinkingProcessBusinessResponseModel> linkingProcessRepository) : base(application, mapper)
        {
            _uriService = uriService;
            _linkingProcessRepository = linkingProcessRepository;
        }

        public async Task<BusinessResult<GetLinkingProcessBusinessResponseModel>> GetLinkingProcessAsync()
        {
            // Unlike the document component, no links are passed in, so the link comes from what
            // the base class's FindLink can reach.
            var link = FindLink(new LinkingProcessLinkSpecification(_uriService));
            return await _linkingProcessRepository.GetAsync(link);
        }

        /// <summary>
        /// Cancels the linking process with a delete on its link.
        /// </summary>
        public async Task<BusinessResult<GetLinkingProcessBusinessResponseModel>> CancelLinkingProcess()
        {
            var link = FindLink(new LinkingProcessLinkSpecification(_uriService));
            // A copy is needed because the found link carries its own verb. The URL,
            // authentication method and target are kept, and only the verb becomes delete, so the
            // cancel goes to the same process with the same credentials.
            var deleteLink = new ResourceLink(link.Url, "delete", link.AuthenticationMethod, link.Target);
            return await _linkingProcessRepository.DeleteAsync(deleteLink);
        }
    }
}
