/*
 * Fetches the current terms and conditions. It builds an anonymous link to a fixed API path itself
 * instead of finding one among server links, so it can be called before any sign-in.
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
    /// <summary>
    /// The current terms and conditions (where they are and their version), asked for without authentication.
    /// </summary>
    public class TermsAndConditionsComponent : BaseComponent, ITermsAndConditionsComponent
    {
        private readonly IReadableRepository<TermsAndConditionsBusinessResponseModel> _termsAndConditionsRepository;

        public TermsAndConditionsComponent(IApplication application, IMapper mapper,
            IReadableRepository<TermsAndConditionsBusinessResponseModel> termsAndConditionsRepository) : base(application, mapper)
        {
            _termsAndConditionsRepository = termsAndConditionsRepository;
        }

        public async Task<BusinessResult<TermsAndConditionsBusinessResponseModel>> GetTermsAndConditionsAsync()
        {
            // Anonymous authentication means no token is needed for this request, unlike the
            // bearer links elsewhere.
            var link = new ResourceLink("/api/v1/termsAndConditions", "get", AuthenticationType.Anonymous, TargetType.Api);
            return await _termsAndConditionsRepository.GetAsync(link);
        }
    }
}
