/*
 * Thin wrapper over three repositories for the certificate credential lifecycle. It sends a new
 * certificate request (p10) to a fixed endpoint, fetches an issue statement, posts a renewal
 * request with a correlation id, and deletes a credential. Apart from the initial creation, every
 * call uses the ResourceLink the caller passes in. Results come back as BusinessResult values,
 * except delete, which reduces to a bool.
 */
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
    public class CredentialComponent : BaseComponent, ICredentialComponent
    {
        private readonly IRepository<CredentialRequestModel, CredentialResponseModel> _credentialRepository;
        private readonly IReadableRepository<CredentialIssueStatementResponseModel> _credentialIssueStatementRepository;
        private readonly IRepository<CredentialRenewalModel, EmptyBusinessResponseModel> _credentialRenewalRepository;

        public CredentialComponent(IApplication application, IMapper mapper, IRepository<CredentialRequestModel, CredentialResponseModel> credentialRepository,
            IReadableRepository<CredentialIssueStatementResponseModel> credentialIssueStatementRepository,
            IRepository<CredentialRenewalModel, EmptyBusinessResponseModel> credentialRenewalRepository) : base(application,
            mapper)
        {
            _credentialRepository = credentialRepository;
            _credentialIssueStatementRepository = credentialIssueStatementRepository;
            _credentialRenewalRepository = credentialRenewalRepository;
        }

        public async Task<BusinessResult<CredentialResponseModel>> CreateCredentialAsync(string p10)
        {
            var credRequestModel = new CredentialRequestModel(p10);
            // Creation uses the fixed link from CredentialLink, not a link supplied by the server.
            return await _credentialRepository.CreateAsync(credRequestModel, CredentialLink());
        }

        public async Task<BusinessResult<CredentialIssueStatementResponseModel>> GetIssueStatement(ResourceLink link)
        {
            return await _credentialIssueStatementRepository.GetAsync(link);
        }

        public async Task<BusinessResult<EmptyBusinessResponseModel>> CreateRenewalCredentialAsync(string p10, string correlationId, ResourceLink link)
        {
            var renewalModel = new CredentialRenewalModel(p10, correlationId);
            return await _credentialRenewalRepository.CreateAsync(renewalModel, link);
        }

        public async Task<bool> DeleteCredentialAsync(ResourceLink link)
        {
            // Deletion goes through the renewal repository. Success means the result has no error.
            var result = await _credentialRenewalRepository.DeleteAsync(link);
            return !result.HasError;
        }

        private ResourceLink CredentialLink()
        {
            // A fixed POST to the x509s credentials path, authenticated by certificate and
            // targeted at the API.
            return new ResourceLink("/api/v1/credentials/x509s", "post", AuthenticationType.Certificate, TargetType.Api);
        }
    }
}
