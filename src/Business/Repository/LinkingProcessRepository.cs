/*
 * Deletes the linking process resource through the inherited delete, then refreshes the session
 * process from the links the API sent back. The API request is empty, and the linking response
 * model comes back from the API.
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
using pribeRel.Services.Api.Contract.Model.Linking;
using pribeRel.Services.Api.Contract.Model.System;
using pribeRel.Services.Log.Contract;
using System.Threading.Tasks;

namespace pribeRel.Business.Repository
{
    /// <summary>
    /// Repository class to handle the starting of the identity linking process.
    /// </summary>
    public class LinkingProcessRepository : POIEntityRepository<EmptyRequestModel, GetLinkingProcessBusinessResponseModel,
            EmptyApiRequestModel, LinkingResponseModel>
    {
        public LinkingProcessRepository(IMapper mapper,
            ILogger logger, IAPIGateway apiGateway, IApplication application,
            GetVariationOptionsSpecification variationProcessSpecification,
            IReadableRepository<VariationsBusinessResponseModel> variationsRepository,
            IIdentityManager identityManager)
            : base(mapper, logger, apiGateway, application,
                  variationProcessSpecification, variationsRepository, identityManager)
        {
        }

        /// <summary>
        /// A successful delete returns an empty result, so callers get no response model. A failed
        /// delete passes the base error on unchanged.
        /// </summary>
        public override async Task<BusinessResult<GetLinkingProcessBusinessResponseModel>> DeleteAsync(ResourceLink resourceLink)
        {
            var response = await base.DeleteAsync(resourceLink);

            if (response.Successful)
            {
                // This overload needs a link with target Poi that matches the POI URL pattern, or
                // it throws LinkNotFoundException. Passing null clears the process's
                // CurrentResource when the user has a system identity.
                await UpdateProcessAsync(response.Response.Links, null);
                return new BusinessResult<GetLinkingProcessBusinessResponseModel>();
            }
            return new BusinessResult<GetLinkingProcessBusinessResponseModel>(response.Error);
        }
    }
}
