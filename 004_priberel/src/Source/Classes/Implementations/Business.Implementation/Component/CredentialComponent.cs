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

        public CredentialComponent(IApplication application, IMapper mapper, IRepository<CredentialRequestModel, CredentialResponseModel> credentialRepository) : base(application,
            mapper)
        {
            _credentialRepository = credentialRepository;
        }

        public async Task<BusinessResult<CredentialResponseModel>> CreateCredentialAsync(string p10)
        {
            var credRequestModel = new CredentialRequestModel(p10);
            return await _credentialRepository.CreateAsync(credRequestModel, CredentialLink());
        }

        private ResourceLink CredentialLink()
        {
            return new ResourceLink("/api/v1/credentials/x509s", "post", AuthenticationType.Certificate, TargetType.Api);
        }
    }
}
