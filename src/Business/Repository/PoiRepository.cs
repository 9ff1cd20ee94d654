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
using pribeRel.Services.Api.Contract.Model.Poi;
using pribeRel.Services.Api.Contract.Model.Poi.GetPoi;
using pribeRel.Services.Api.Contract.Model.Poi.Register;
using pribeRel.Services.Log.Contract;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace pribeRel.Business.Repository
{
    /// <summary>
    /// Repository class that provides basic POI processing functionality that supports links.
    /// </summary>
    public abstract class POIEntityRepository<TRequest, TResponse, TApiRequest, TApiResponseModel>
        : EntityRepository<TRequest, TResponse, TApiRequest, TApiResponseModel>
        where TRequest : class
        where TResponse : class, IBusinessApiResponseModel
        where TApiRequest : ApiRequestModel
        where TApiResponseModel : class, IResponseModel

    {
        /// <summary>
        /// The POI link returned by the API looks like api/v0/poi/dd6103842c3a4517a69df68204c24dfc.
        /// This link is used to determine the registraiton resource version as well as the proces Guid.
        /// </summary>
        private readonly Regex _poiLinkFormat = new Regex(@"^\/api\/v[0-9]\/poi\/[a-zA-Z0-9-]*$");

        /// <summary>
        /// Client data about PDNComponents versions
        /// </summary>
        private readonly GetVariationOptionsSpecification _variationProcessSpecification;

        /// <summary>
        /// Repository to retrieve variations form links
        /// </summary>
        private readonly IReadableRepository<VariationsBusinessResponseModel> _variationsRepository;

        /// <summary>
        /// Current user manager
        /// </summary>
        private readonly IIdentityManager _identityManager;

        protected POIEntityRepository(IMapper mapper, ILogger logger, IAPIGateway apiGateway,
            IApplication application, GetVariationOptionsSpecification variationProcessSpecification, IReadableRepository<VariationsBusinessResponseModel> variationsRepository,
            IIdentityManager identityManager) : base(mapper, logger, apiGateway, application)
        {
            this._variationProcessSpecification = variationProcessSpecification;
            this._variationsRepository = variationsRepository;
            this._identityManager = identityManager;
        }


        #region Request to API


        /// <summary>
        /// Checking POI link and after that invoke base Process response method
        /// </summary>
        /// <typeparam name="T">Business response type</typeparam>
        /// <typeparam name="E">Api response type</typeparam>
        /// <param name="result">Api Result</param>
        /// <returns></returns>
        protected override async Task<BusinessResult<T>> ProcessApiResponseAsync<T, E>(ApiResult<E> result, string currentResource)
        {
            // Failures are checked first, so a failed call returns or throws before the session
            // process is touched.
            BusinessResult<T> failedResult = await CheckForFailures<T, E>(result);
            if (failedResult != null)
            {
                return failedResult;
            }
            E resource = result.Resource;
            // Only POI resources update the session process. Other resource types are just mapped.
            // Unlike the base version, the result is always mapped from result.Resource.
            Services.Api.Contract.Model.Poi.PoiResponseModel poiModel = resource as Services.Api.Contract.Model.Poi.PoiResponseModel;
            if (poiModel != null)
            {
                await UpdateProcessAsync(poiModel, result.ResourceLocation, currentResource);
            }
            return new BusinessResult<T>(Mapper.Map<T>(result.Resource));
        }

        protected override async Task<BusinessResult<T>> CheckForFailures<T, E>(ApiResult<E> result)
        {
            // Handle api processing error
            if (!result.IsSuccessful)
            {
                // Check if response contains links
                ApiErrorResponseModel error = result.Error;
                IEnumerable<ResourceLink> links = Mapper.Map<IEnumerable<ResourceLink>>(error.Links);
                // Prefers the designated error message and falls back to the first message. Both
                // may be null, hence the null-conditional reads below.
                AppMessage errorMessage = error.GetFirstErrorMessage() ?? error.Messages?.FirstOrDefault();

                // With no next link, the process is refreshed from any POI link among the error
                // links and then a dead end is thrown. The caller gets an exception, not a result.
                if (!error.HasNextLink())    // No failure links, break process
                {
                    await UpdateProcessAsync(links);
                    throw new RecoverableDeadEndError(errorMessage?.Code, errorMessage?.Title, errorMessage?.Description);
                }

                // Failed with links, return to frontend to navigate current process
                IProcess process = Application.CurrentSession.SessionProcess;
                // With a next link, the session links are replaced by the error links so the
                // frontend can move the process on.
                await UpdateLinks(process, links);
                IEnumerable<Message> messages = Mapper.Map <IEnumerable<Message>>(error.Messages);
                return new BusinessResult<T>(new BusinessErrorModel(messages, links));
            }
            // Null means success; callers test for it before continuing.
            return null;
        }

        /// <summary>
        /// Updates the process from the POI process link found in the given links
        /// </summary>
        /// <param name="links"></param>
        /// <returns></returns>
        protected async Task UpdateProcessAsync(IEnumerable<ResourceLink> links)
        {
            ResourceLink processLink = GetProcessLink(links);
            await SetPoiInformation(processLink);
        }

        /// <summary>
        /// Retrieve the POI process by its link and update the current process with it
        /// </summary>
        /// <param name="processLink">Link to the POI process</param>
        private async Task SetPoiInformation(ResourceLink processLink)
        {
            IProcess process = Application.CurrentSession.SessionProcess;
            // A null link does nothing and throws nothing.
            if (processLink != null)
            {
                try
                {
                    BusinessResult<GetPoiBusinessResponseModel> businessResponseModel = await GetProcessAsync(processLink);
                    if (!businessResponseModel.HasError)
                    {
                        // Links, process id and state change only under a system identity, and
                        // CurrentResource is cleared. The IP level is set either way.
                        if (Application.CurrentSession.AuthenticatedContext.Current.HasSystemIdentity)
                        {
                            await UpdateLinks(process, businessResponseModel.Response.Links);
                            process.ProcessId = businessResponseModel.Response.ProcessId;
                            process.CurrentResource = null;
                            process.ProcessState = businessResponseModel.Response.Status;
                        }
                        process.ProcessIPLevel = businessResponseModel.Response.Strength;
                    }
                }
                catch (RecoverableDeadEndError exception)
                {
                    // The dead end is logged and swallowed, leaving the process as it was.
                    Logger.Warning("Received a recoverable dead end on a process link - Ignoring.\n Receoverable Exception: " +
                        exception.StackTrace, false, "SetPoiInformation");
                }
            }
        }

        protected async Task UpdateProcessAsync(IEnumerable<ResourceLink> links, string currentResource)
        {
            // In case of VAT link present POI will redirect user to process that provider of that VAT
            // In other cases POI provides link to itself, variations or logout
            // We don't support VAT links so PDN can expect only POI link or DataNative link(only on DataNative platform)
            ResourceLink processLink = GetPoiLink(Contract.Common.Process.TargetType.Poi, links);
            IProcess process = Application.CurrentSession.SessionProcess;
            try
            {
                BusinessResult<GetPoiBusinessResponseModel> businessResponseModel = await GetProcessAsync(processLink);
                if (businessResponseModel.Successful)
                {
                    if (Application.CurrentSession.AuthenticatedContext.Current.HasSystemIdentity)
                    {
                        await UpdateProcess(businessResponseModel.Response, currentResource);
                    }
                    // Important to set process Ip level to be sure that we are using suporrted by PDN at the moment IP level
                    process.ProcessIPLevel = businessResponseModel.Response.Strength;
                }
            }
            catch (RecoverableDeadEndError exception)
            {
                // The retry action re-runs this whole update with the same links and resource.
                throw new RecoverableDeadEndErrorWithAction(exception,
                    async () =>
                    {
                        await UpdateProcessAsync(links, currentResource);
                    });
            }
        }

        protected override async Task UpdateProcessAsync(Services.Api.Contract.Model.Poi.PoiResponseModel poiModel, string resourceLocation, string currentResource)
        {
            // In case of VAT link present POI will redirect user to process that provider of that VAT
            // In other cases POI provides link to itself, variations or logout
            // We don't support VAT links so PDN can expect only POI link or DataNative link(only on DataNative platform)
            IEnumerable<ResourceLink> links = Mapper.Map<IEnumerable<ResourceLink>>(poiModel.Links);
            ResourceLink processLink = GetProcessLink(links);
            IProcess process = Application.CurrentSession.SessionProcess;
            // Skipping the fetch when the current resource already is the process link stops a
            // loop. GetProcessAsync calls back into this method with link.Url as currentResource.
            // currentResource must be non-null whenever a process link is found.
            if (processLink != null && !currentResource.Equals(processLink.Url))
            {
                try
                {
                    BusinessResult<GetPoiBusinessResponseModel> businessResponseModel = await GetProcessAsync(processLink);
                    if (businessResponseModel.Successful)
                    {
                        if (Application.CurrentSession.AuthenticatedContext.Current.HasSystemIdentity)
                        {
                            // The process is updated from the original model and location, not
                            // from the fetched process.
                            await base.UpdateProcess(poiModel, resourceLocation);
                        }
                        // Important to set process Ip level to be sure that we are using suporrted by PDN at the moment IP level
                        process.ProcessIPLevel = businessResponseModel.Response.Strength;
                    }
                }
                catch (RecoverableDeadEndError exception)
                {
                    throw new RecoverableDeadEndErrorWithAction(exception,
                        async () =>
                        {
                            await UpdateProcessAsync(poiModel, resourceLocation, currentResource);
                        });
                }
            }
            else
            {
                // With no process link, or when already on it, the model is applied directly,
                // whatever the identity.
                await base.UpdateProcess(poiModel, resourceLocation);
            }
        }

        /// <summary>
        /// Overload for the business model. Status is mapped to ProcessState here.
        /// </summary>
        private async Task UpdateProcess(GetPoiBusinessResponseModel poiModel, string resourceLocation)
        {
            IProcess process = Application.CurrentSession.SessionProcess;
            await UpdateLinks(process, poiModel.Links);
            process.ProcessId = poiModel.ProcessId;
            Logger.Debug("Setting current resource to be " + resourceLocation, "UpdateProcess");
            process.CurrentResource = resourceLocation;
            process.ProcessState = Mapper.Map<ProcessState>(poiModel.Status);
        }

        /// <summary>
        /// Matches PDN-targeted links shaped like _poiLinkFormat. For example,
        /// "/api/v0/poi/dd6103842c3a4517a69df68204c24dfc" matches. A two-digit version, a query
        /// string or extra path segments do not. Returns null when nothing matches.
        /// </summary>
        private ResourceLink GetProcessLink(IEnumerable<ResourceLink> links)
        {
            // Even if link given it may not necessarily contain POI process id (e.g. Register doesn't contain it)
            ResourceLink processLink = links.FirstOrDefault(responseLink =>
                        responseLink.Target == Contract.Common.Process.TargetType.PDN &&
                        _poiLinkFormat.IsMatch(responseLink.Url));
                        
            return processLink;
        }

        protected async Task<BusinessResult<GetPoiBusinessResponseModel>> GetProcessAsync(ResourceLink link)
        {
            try
            {
                ApiResult<GetPoiResponseModel> result =
                    await APIGateway.GetRequestAsync<GetPoiResponseModel>(Mapper.Map<Link>(link));
                // This uses this class's CheckForFailures, so a failure without a next link throws
                // RecoverableDeadEndError, which callers catch.
                var failedResult = await CheckForFailures<GetPoiBusinessResponseModel, GetPoiResponseModel>(result);
                if (failedResult != null)
                {
                    return failedResult;
                }
                GetPoiResponseModel poiModel = result.Resource;
                if (poiModel != null)
                {
                    // Passing link.Url as currentResource lets the nested update stop once the
                    // process link points back here.
                    await UpdateProcessAsync(poiModel, result.ResourceLocation, link.Url);
                }
                return new BusinessResult<GetPoiBusinessResponseModel>(Mapper.Map<GetPoiBusinessResponseModel>(result.Resource));
            }
            catch (ApiHttpException ex)
            {
                // HTTP errors become the exception chosen by GetProcessErrorException, which
                // subclasses may override.
                throw GetProcessErrorException(ex);
            }
        }

        /// <summary>
        /// Retrieving Link for components variations
        /// </summary>
        protected ResourceLink GetVariationsLink()
        {
            // The as cast yields null when Application is not an Application instance.
            return _variationProcessSpecification.FindLink(Application as Application);
        }

        protected ResourceLink GetPoiLink(Contract.Common.Process.TargetType targetType, IEnumerable<ResourceLink> links)
        {

            // Temporary it handles only json links from POI
            ResourceLink link =
                links.FirstOrDefault(responseLink =>
                    responseLink.Target == targetType &&
                    _poiLinkFormat.IsMatch(responseLink.Url));
            if (link == null)
            {
                throw new LinkNotFoundException();
            }
            return link;
        }

        protected override async Task UpdateLinks(IProcess process, IEnumerable<ResourceLink> links)
        {
            // Process links are replaced first. Variation failures are only logged, so the link
            // update always stands.
            await base.UpdateLinks(process, links);
            // Update links only after identity is set for link info
            try
            {
                if (GetVariationsLink() != null)
                {
                    // The specification is evaluated again here, separately from the null check
                    // above.
                    BusinessResult<VariationsBusinessResponseModel> result = await _variationsRepository.GetAsync(GetVariationsLink());
                    if (result.Successful)
                    {
                        _identityManager.UpdateVariations(result.Response.Links);
                    }
                    else
                    {
                        Logger.Info("Failed to get variations", false, "UpdateLinks");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Warning("Failed to get variations " + ex.Message, false, "UpdateLinks");
            }
        }

        #endregion
    }
}
