/*
 * Sends captured personal details through the POI repository flow. A fatal API failure becomes a
 * process failure here, so the base class never turns it into error links or a recoverable dead
 * end.
 */
using AutoMapper;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Model;
using pribeRel.Business.Contract.Model.Variation;
using pribeRel.Business.Identity;
using pribeRel.Business.Specification.Link.Variation;
using pribeRel.Services.Api.Contract;
using pribeRel.Services.Api.Contract.Model;
using pribeRel.Services.Api.Contract.Model.Poi.PersonalDetails;
using pribeRel.Services.Log.Contract;
using System.Threading.Tasks;

namespace pribeRel.Business.Repository
{
    /// <summary>
    /// Repository for POD personal details
    /// </summary>
    public class PersonalDetailsRepository :
    POIEntityRepository<CapturePersonalDetailsModel, PersonalDetailsBusinessResponseModel,
        PersonalDetailsRequestModel, PersonalDetailsResponseModel>
    {
        public PersonalDetailsRepository(IMapper mapper, ILogger logger, IAPIGateway apiGateway,
            IApplication application, GetVariationOptionsSpecification variationProcessSpecification,
            IReadableRepository<VariationsBusinessResponseModel> variationOptionsRepository,
            IIdentityManager identityManager) : base(mapper, logger, apiGateway,
                application, variationProcessSpecification, variationOptionsRepository, identityManager)
        {
        }

        /// <summary>
        /// Validation for personal details capture
        /// </summary>
        protected override async Task<BusinessResult<T>> ProcessApiResponseAsync<T, E>(
            ApiResult<E> result, string currentResource)
        {
            // This check must come before the base call. The base only looks at IsSuccessful and
            // would treat a fatal response like any other failure.
            if (result.ResourceStatus == ResourceStatus.FatalFailure)
            {
                AppMessage message = result.Error?.GetFirstErrorMessage();
                // The first error message may be missing, so the code, title and description can
                // all reach the exception as null.
                throw new ProcessFailedException(BusinessExceptionCode.LinkProcessFailed.ToString(),
                    message?.Code, message?.Title, message?.Description);
            }
            // Non-fatal results take the base path: failure checks, a process update when the
            // resource is a POI model, and then mapping to T.
            return await base.ProcessApiResponseAsync<T, E>(result, currentResource);
        }
    }
}
