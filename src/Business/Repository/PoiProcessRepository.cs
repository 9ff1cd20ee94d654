/*
 * Reads a Poi resource through the shared readable path and refreshes the session process whenever
 * the response carries a Poi model. Its link refresh first replaces the process links through the
 * base. It then fetches the variation options from a link found by the specification and passes
 * their links to the identity manager. A failure in that second fetch is only logged, so the Poi
 * read itself still returns its mapped result.
 */
using System;
using System.Threading.Tasks;
using AutoMapper;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Model;
using pribeRel.Business.Contract.Model.Variation;
using pribeRel.Business.Identity;
using pribeRel.Business.Specification.Link.Variation;
using pribeRel.Services.Api.Contract.Model.Poi.GetPoi;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Business.Repository
{
    public class PoiProcessRepository :
        ReadableEntityRepository<GetPoiBusinessResponseModel, GetPoiResponseModel>
    {
        /// <summary>
        /// Injected as the readable interface; the cached variations repository may be supplied
        /// here.
        /// </summary>
        private readonly IReadableRepository<VariationsBusinessResponseModel> _variationsRepository;
        private readonly IIdentityManager _identityManager;
        private readonly GetVariationOptionsSpecification _variationProcessSpecification;
        
        public PoiProcessRepository(IMapper mapper, ILogger logger, IAPIGateway apiGateway, IApplication application,
            GetVariationOptionsSpecification variationProcessSpecification,
            IReadableRepository<VariationsBusinessResponseModel> variationsRepository,
            IIdentityManager identityManager) : base(mapper, apiGateway, application, logger)
        {
            _variationsRepository = variationsRepository;
            _identityManager = identityManager;
            _variationProcessSpecification = variationProcessSpecification;
        }

        /// <summary>
        /// Keeps the base order of failure check, then process update, then mapping. Unlike the
        /// base, it always maps result.Resource and never the whole ApiResult.
        /// </summary>
        protected override async Task<BusinessResult<T>> ProcessApiResponseAsync<T, E>(
            Services.Api.Contract.ApiResult<E> result, string currentResource)
        {
            var failedResult = await CheckForFailures<T, E>(result);
            if (failedResult != null)
            {
                return failedResult;
            }

            // Calls UpdateProcessAsync, which reaches UpdateProcess and in turn this class's
            // UpdateLinks override, so the variations fetch happens from here.
            if (result.Resource is Services.Api.Contract.Model.Poi.PoiResponseModel poiModel)
            {
                await UpdateProcessAsync(poiModel, result.ResourceLocation, currentResource);
            }

            return new BusinessResult<T>(Mapper.Map<T>(result.Resource));
        }
        
        /// <summary>
        /// The `as` cast yields null when Application is not the concrete Application type, and
        /// FindLink receives that null.
        /// </summary>
        protected Contract.Common.Process.ResourceLink GetVariationsLink()
        {
            return _variationProcessSpecification.FindLink(Application as Application);
        }

        protected override async Task UpdateLinks(Contract.Common.Process.IProcess process, System.Collections.Generic.IEnumerable<Contract.Common.Process.ResourceLink> links)
        {
            // The base runs first, so the process's link list is already replaced before the
            // variations request can fail.
            await base.UpdateLinks(process, links);
            // Any exception, including one produced by the variations repository's
            // GetProcessErrorException, is logged and swallowed. UpdateProcess therefore still
            // sets the process id, current resource and state.
            try
            {
                var variationResult = await _variationsRepository.GetAsync(GetVariationsLink());
                
                if (variationResult.Successful)
                {
                    // Only a successful result reaches the identity manager; otherwise its
                    // variations stay as they were.
                    _identityManager.UpdateVariations(variationResult.Response.Links);
                }
                else
                {
                    Logger.Info("Failed to get variations");    
                }
            } catch (Exception ex)
            {
                Logger.Warning("Failed to get variations " + ex.Message);
            }
        }
    }
}
