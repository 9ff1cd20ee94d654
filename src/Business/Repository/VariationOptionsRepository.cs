/*
 * Serves variation option lists from a cache keyed by the resource URL. It falls back to the
 * readable base on a miss and stores only successful responses for a fixed lifetime.
 */
using System;
using System.Threading.Tasks;
using AutoMapper;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Model.Variation;
using pribeRel.Business.Specification.Link.Variation;
using pribeRel.Services.Api.Contract.Model;
using pribeRel.Services.Api.Contract.Model.Identity.Variation;
using pribeRel.Services.Cache.Contract;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Business.Repository
{
    public class VariationOptionsRepository :
        ReadableEntityRepository<VariationsBusinessResponseModel, VariationsResponseModel>
    {
        /// <summary>
        /// 300,000, which is five minutes when counted in milliseconds.
        /// </summary>
        private const long FiveMinutes = 300_000L;

        private ICacheProvider<VariationsBusinessResponseModel> _cacheProvider;

        public VariationOptionsRepository(IMapper mapper, IAPIGateway apiGateway,
            ICacheProvider<VariationsBusinessResponseModel> cacheProvider,
            ILogger logger, IApplication application) : base(
            mapper, apiGateway, application, logger)
        {
            _cacheProvider = cacheProvider;
        }

        public override async Task<BusinessResult<VariationsBusinessResponseModel>> GetAsync(ResourceLink resourceLink)
        {
            // The URL alone is the key, so two links with the same URL share one cached entry.
            var key = resourceLink.Url;

            var cachedValue = _cacheProvider.Get(key);

            // Only a Current entry is served; any other state falls through to a fresh request.
            if (cachedValue.State == Services.Cache.Contract.CacheState.Current)
            {
                var result = cachedValue.Data;

                return new BusinessResult<VariationsBusinessResponseModel>(result);

            }

            var link = Mapper.Map<Link>(resourceLink);

            // The base request still updates the session process for Poi models and translates
            // HTTP errors. Those errors propagate without touching the cache.
            var response = await base.GetAsync(resourceLink);

            if (response.Successful)
            {
                var result = response.Response;
                // Error results are returned but never cached, so the next call retries the API.
                _cacheProvider.Add(key, result, new CachePolicy(FiveMinutes));

            }

            return response;
        }
    }
}
