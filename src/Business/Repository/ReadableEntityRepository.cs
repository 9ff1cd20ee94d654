/*
 * Generic read path for the repositories. GetAsync maps a ResourceLink to a gateway Link, fetches
 * the API model, and hands the ApiResult to ProcessApiResponseAsync. That method asks
 * CheckForFailures for an error result first. If the resource is a Poi model, it next updates the
 * shared session process (links, id, current resource, state), then maps to the business type.
 * HTTP exceptions from the gateway are translated by GetProcessErrorException, and each step is a
 * protected hook that subclasses override.
 */
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using EnsureThat;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Model;
using pribeRel.Services.Api.Contract;
using pribeRel.Services.Api.Contract.Model;
using pribeRel.Services.Api.Contract.Model.Poi;
using pribeRel.Services.Log.Contract;
using PoiResponseModel = pribeRel.Services.Api.Contract.Model.Poi.PoiResponseModel;

namespace pribeRel.Business.Repository
{
    public class ReadableEntityRepository<TResponse, TApiResponseModel> : IReadableRepository<TResponse>
        where TResponse : class, IBusinessApiResponseModel
        where TApiResponseModel : class, IResponseModel
    {
        protected IMapper Mapper { get; }
        protected IApplication Application { get; }
        protected IAPIGateway APIGateway { get; }

        protected ILogger Logger { get; }

        public ReadableEntityRepository(IMapper mapper,
            IAPIGateway apiGateway, IApplication application, ILogger logger)
        {
            // Null dependencies fail at construction instead of on the first request.
            EnsureArg.IsNotNull(mapper);
            EnsureArg.IsNotNull(apiGateway);
            EnsureArg.IsNotNull(application);
            EnsureArg.IsNotNull(logger);

            Mapper = mapper;
            APIGateway = apiGateway;
            Application = application;
            Logger = logger;
        }

        public virtual async Task<BusinessResult<TResponse>> GetAsync(ResourceLink resourceLink)
        {
            try
            {
                var result = await APIGateway.GetRequestAsync<TApiResponseModel>(Mapper.Map<Link>(resourceLink));

                // The result's own ResourceLocation becomes currentResource; the base
                // UpdateProcessAsync ignores it and reads result.ResourceLocation directly.
                return await ProcessApiResponseAsync(result, result.ResourceLocation);
            }
            catch (ApiHttpException httpException)
            {
                // Only ApiHttpException is translated; any other exception propagates unchanged.
                throw GetProcessErrorException(httpException);
            }
        }

        /// <summary>
        /// Non-generic shortcut that fixes T and E to the class's own type parameters.
        /// </summary>
        protected async Task<BusinessResult<TResponse>> ProcessApiResponseAsync(ApiResult<TApiResponseModel> result, string currentResource)
        {
            return await ProcessApiResponseAsync<TResponse, TApiResponseModel>(result, currentResource);
        }

        protected virtual async Task<BusinessResult<T>> ProcessApiResponseAsync<T, E>(ApiResult<E> result, string currentResource) 
            where T : class, IBusinessApiResponseModel 
            where E : class, IResponseModel
        {
            var failedResult = await CheckForFailures<T, E>(result);
            if (failedResult != null)
            {
                return failedResult;
            }

            // Any Poi-shaped resource, whatever TApiResponseModel is, updates the session process
            // before mapping.
            if (result.Resource is PoiResponseModel poiModel)
            {
                await UpdateProcessAsync(poiModel, result.ResourceLocation, currentResource);
            }
            
            // For EmptyResponseModel the whole ApiResult is mapped, since there is no resource
            // body to use; every other type maps only result.Resource.
            return typeof(T) == typeof(EmptyResponseModel) ? new BusinessResult<T>(Mapper.Map<T>(result)) : new BusinessResult<T>(Mapper.Map<T>(result.Resource));
        }

        protected virtual Task<BusinessResult<T>> CheckForFailures<T, E>(ApiResult<E> result) 
            where T : class, IBusinessApiResponseModel
            where E : class, IResponseModel            
        {
            // A completed task holding null means success, and callers test for null rather than
            // for a flag.
            if (!result.IsSuccessful)
            {
                var errorResponse = result.Error;

                // Only the error's links and messages survive into the BusinessErrorModel.
                var links = Mapper.Map<System.Collections.Generic.IEnumerable<ResourceLink>>(errorResponse.Links);
                var messages = Mapper.Map<System.Collections.Generic.IEnumerable<Message>>(errorResponse.Messages);

                return Task.FromResult(new BusinessResult<T>(new BusinessErrorModel(messages, links)));
            }

            return Task.FromResult<BusinessResult<T>>(null);
        }

        protected virtual System.Exception GetProcessErrorException(ApiHttpException apiHttpException)
        {
            // DeadEnd and ResumableDeadEnd carry the first mapped message, so an empty Messages
            // list makes First throw InvalidOperationException. ProcessFailed, UserDenied, Timeout
            // and any unlisted code all give a bare ProcessFailedException.
            return apiHttpException.Code switch
            {
                InvalidApiResponseCode.DeadEnd => new DeadEndError(Mapper
                    .Map<System.Collections.Generic.IEnumerable<Message>>(apiHttpException.Model.Messages).First()),
                InvalidApiResponseCode.ResumableDeadEnd => new ResumableDeadEndError(Mapper
                    .Map<System.Collections.Generic.IEnumerable<Message>>(apiHttpException.Model.Messages).First()),
                InvalidApiResponseCode.ProcessFailed
                    or InvalidApiResponseCode.UserDenied
                    or InvalidApiResponseCode.Timeout => new ProcessFailedException(),
                _ => new ProcessFailedException(),
            };
        }

        /// <summary>
        /// Hook that receives currentResource for overrides; this version passes only the model and
        /// resource location on.
        /// </summary>
        protected virtual async Task UpdateProcessAsync(PoiResponseModel poiModel, string resourceLocation, string currentResource)
        {
            await UpdateProcess(poiModel, resourceLocation);
        }

        protected async Task UpdateProcess(PoiResponseModel poiModel, string resourceLocation)
        {
            // Every read that sees a Poi model mutates this one session-wide process object.
            var process = Application.CurrentSession.SessionProcess;
            var links = Mapper.Map<System.Collections.Generic.IEnumerable<ResourceLink>>(poiModel.Links);
            // Links are replaced and awaited before the id, current resource and state are
            // written.
            await UpdateLinks(process, links);

            process.ProcessId = poiModel.ProcessId;
            Logger.Debug($"Setting current resource to be {resourceLocation}");
            process.CurrentResource = resourceLocation;
            process.ProcessState = Mapper.Map<ProcessState>(poiModel.Status);
        }

        protected virtual async Task UpdateLinks(IProcess process, System.Collections.Generic.IEnumerable<ResourceLink> links)
        {
            // The cast requires CurrentLinks to be a List<ResourceLink>; any other implementation
            // throws InvalidCastException.
            var currentLinks = (System.Collections.Generic.List<ResourceLink>)process.CurrentLinks;

            // Replaces rather than merges: three old links and two new ones leave two, kept in the
            // same list instance.
            currentLinks.Clear();
            
            currentLinks.AddRange(links);
        }
    }
}
