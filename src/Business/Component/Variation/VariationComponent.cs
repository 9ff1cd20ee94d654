using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Business.Repository;

namespace pribeRel.Business.Component.Variation
{
    /// <summary>
    /// Starts a variation (a change of identity details) through the link of the variation the server offers the identity.
    /// </summary>
    public class VariationComponent : BaseComponent, IVariationsComponent
    {
        private readonly IRepository<EmptyRequestModel, VariationResponseModel> _variationRepository;

        public VariationComponent(IApplication application, IMapper mapper,
            IRepository<EmptyRequestModel, VariationResponseModel> variationRepository) : base(application, mapper)
        {
            _variationRepository = variationRepository;
        }

        /// <summary>
        /// Starts the change of the email address; the result is empty when the identity is not offered that change.
        /// </summary>
        public async Task<BusinessResult<VariationResponseModel>> CreateEmailVariationProcessAsync()
        {
            // Only the first email variation of the identity is used. Current is read with no null
            // check, so this needs a context with a principal; the unauthenticated and expired
            // contexts return null here.
            var emailVariation = Application.CurrentSession.AuthenticatedContext.Current.PribeRelentity.Variations
                .OfType<EmailIdentityVariation>()
                .FirstOrDefault();

            if (emailVariation == null)
            {
                // With neither response nor error the caller sees IsIncomplete, not a failure.
                return new BusinessResult<VariationResponseModel>();
            }

            // The body is empty; the variation's own link gives the address, verb and
            // authentication.
            return await _variationRepository.CreateAsync(new EmptyRequestModel(), emailVariation.Link);
        }

        /// <summary>
        /// The link the started variation goes on with.
        /// </summary>
        public ResourceLink GetResourceLink(BusinessResult<VariationResponseModel> result)
        {
            // Needs a result that holds a response; an incomplete or failed result has a null
            // Response.
            return FindLink(TargetType.Next, result.Response.Links);
        }
    }
}
