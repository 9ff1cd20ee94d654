/*
 * Creates a resource whose server reply is a background task, then polls that task until it
 * settles. CreateAsync posts the mapped request, turns the task reply into a
 * BusinessTaskResponseModel and hands it, with its Check link, to ProcessTaskResponseAsync. That
 * method waits the task's Eta, re-reads the Check link and calls itself again, so polling is a
 * chain of nested calls. The session process in Application.CurrentSession is the shared state:
 * its links and current resource change as the task moves on. Failed tasks go to the
 * HandleFailedScenario hook, which throws here.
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
using pribeRel.Services.Api.Contract.Model.Task;
using pribeRel.Services.Log.Contract;
using Newtonsoft.Json;
using System.Linq;
using System.Threading.Tasks;
using pribeRel.Business.Extensions;
using TaskStatus = pribeRel.Business.Contract.Model.TaskStatus;
using Message = pribeRel.Business.Contract.Common.Application.Message;

namespace pribeRel.Business.Repository
{
    /// <summary>
    /// Provides the base class for asynchronous repositories
    /// </summary>
    /// <typeparam name="TRequest">business request model</typeparam>
    /// <typeparam name="TResponse">business response model</typeparam>
    /// <typeparam name="TApiRequest">api request model</typeparam>
    /// <typeparam name="TApiResponseModel">api response model</typeparam>
    /// <typeparam name="TTaskResponseModel">Task response model</typeparam>
    public abstract class AsynchronousEntityRepository<TRequest, TResponse, TApiRequest, TApiResponseModel, TTaskResponseModel> : POIEntityRepository<TRequest, TResponse, TApiRequest, TApiResponseModel>
        where TRequest : class
        where TResponse : class, IBusinessApiResponseModel
        where TApiRequest : ApiRequestModel
        where TApiResponseModel : class, IResponseModel
        where TTaskResponseModel : BaseTaskResponseModel
    {
        protected AsynchronousEntityRepository(IMapper mapper,
                                               ILogger logger,
                                               IAPIGateway apiGateway,
                                               IApplication application,
                                               GetVariationOptionsSpecification variationProcessSpecification,
                                               IReadableRepository<VariationsBusinessResponseModel> variationOptionsRepository,
                                               IIdentityManager identityManager)
            : base(mapper, logger, apiGateway, application, variationProcessSpecification, variationOptionsRepository, identityManager)
        {
        }

        ///<inheritdoc cref="IRepository{TRequest,TResponse}.CreateAsync"/>
        public override async Task<BusinessResult<TResponse>> CreateAsync(TRequest model,
                                                                          ResourceLink resourceLink)
        {
            // The mapped link serves twice: as the create target and, through its Location, as the
            // current resource when the first task reply is processed.
            Services.Api.Contract.Model.Link link = Mapper.Map<Services.Api.Contract.Model.Link>(resourceLink);

            try
            {
                // The create call answers with a task rather than the entity, so the reply is read
                // as TTaskResponseModel, not TApiResponseModel.
                ApiResult<TTaskResponseModel> result = await APIGateway.CreateRequestAsync<TApiRequest, TTaskResponseModel>(CreateApiRequestModel(model), link);

                BusinessResult<BusinessTaskResponseModel> businessTaskResponse = await ProcessApiResponseAsync <
                    BusinessTaskResponseModel, TTaskResponseModel>(result, link.Location);

                // Only the first link whose Target is Check is used; a reply whose Links is null
                // also leaves taskLink null.
                ResourceLink taskLink = businessTaskResponse.Response.Links?.FirstOrDefault(t => t.Target.Equals(TargetType.Check));

                if (taskLink == null)
                {
                    // Without a Check link the task cannot be polled, so the call fails with
                    // CheckStatusLinkNotFound rather than returning an unfinished task.
                    throw new LinkNotFoundException(BusinessExceptionCode.CheckStatusLinkNotFound);
                }

                return await ProcessTaskResponseAsync(businessTaskResponse, taskLink, link.Location);
            }
            catch (ApiHttpException ex)
            {
                // Gateway HTTP failures leave as the exception GetProcessErrorException builds;
                // other exception types are not caught here.
                throw GetProcessErrorException(ex);
            }
        }

        /// <summary>
        /// Processes the task response model
        /// </summary>
        /// <param name="taskResponseModel">Task Response Model</param>
        /// <param name="taskLink">Task Link</param>
        /// <param name="originalDocumentResource">Original document resource</param>
        /// <returns>Asynchronous business result</returns>
        protected virtual async Task<BusinessResult<TResponse>> ProcessTaskResponseAsync(BusinessResult<BusinessTaskResponseModel> taskResponseModel,
            ResourceLink taskLink,
            string originalDocumentResource)
        {
            if (taskResponseModel.HasError)
            {
                // Ends the polling chain at the first error result, including one produced by an
                // earlier poll, and returns that error as a TResponse result.
                return new BusinessResult<TResponse>(taskResponseModel.Error);
            }

            switch (taskResponseModel.Response.Status)
            {
                // Running and Pass share one path: Pass with MatchNotMade finishes below, while
                // any other Pass is polled again exactly like Running.
                case TaskStatus.Running:
                case TaskStatus.Pass:
                    if (taskResponseModel.Response.Status == TaskStatus.Pass &&
                        taskResponseModel.Response.Reason == TaskReason.MatchNotMade)
                    {
                        //the new poi Link needs to be retrieved from the http-method next in the task
                        ResourceLink poiLink = GetPoiLink(TargetType.Poi, taskResponseModel.Response.Links);

                        //get POI
                        var poiResponse = await GetProcessAsync(poiLink);

                        if (poiResponse.HasError)
                        {
                            return new BusinessResult<TResponse>(poiResponse.Error);
                        }

                        await UpdateLinks(Application.CurrentSession.SessionProcess, poiResponse.Response.Links);

                        Logger.Debug("Setting current resource to be " + originalDocumentResource + "/empty", nameof(ProcessTaskResponseAsync));
                        // The new current resource is the original document resource plus
                        // '/empty'; for example 'docs/7' becomes 'docs/7/empty'.
                        Application.CurrentSession.SessionProcess.CurrentResource = originalDocumentResource + "/empty";
                        return new BusinessResult<TResponse>();
                    }

                    //retry the task
                    System.Threading.Thread.Sleep(taskResponseModel.Response.Eta * 1000);

                    // After a wait of Eta seconds (Eta 5 gives 5000 ms), the Check link is read as
                    // raw text, because the body may be either another task state or the finished
                    // entity.
                    ApiResult<StringResponseModel> nextTaskResult = await APIGateway.GetRequestAsync<StringResponseModel>(Mapper.Map<Services.Api.Contract.Model.Link>(taskLink));

                    //Handle unexpected response
                    string jsonResponse = nextTaskResult.Resource.Data;
                    string resourceLocation = nextTaskResult.ResourceLocation;
                    // A reply located somewhere other than the Check URL is treated as the
                    // finished entity; a null location, or the Check URL itself, means another
                    // task state.
                    if (resourceLocation != null && !resourceLocation.Equals(taskLink.Url))
                    {
                        var expectedResult = JsonConvert.DeserializeObject<TApiResponseModel>(jsonResponse);

                        expectedResult?.Validate();

                        var eApiResult = new ApiResult<TApiResponseModel>(nextTaskResult.ResourceStatus,
                                                                    nextTaskResult.ResourceLocation,
                                                                    expectedResult);

                        return await ProcessApiResponseAsync(eApiResult, taskLink.Url);
                    }

                    // Construct TTaskResponseModel from JSON
                    var tModel = JsonConvert.DeserializeObject<TTaskResponseModel>(jsonResponse);
                    var nextBusinessResult = new ApiResult<TTaskResponseModel>(nextTaskResult.ResourceStatus,
                                                                               nextTaskResult.ResourceLocation,
                                                                               tModel);
                    // Each poll adds one nested call; the chain goes on until an error result, a
                    // status other than Running or Pass, Pass with MatchNotMade, a changed
                    // location or an exception stops it.
                    BusinessResult<BusinessTaskResponseModel> response = await ProcessApiResponseAsync<BusinessTaskResponseModel, TTaskResponseModel>(nextBusinessResult, taskLink.Url);

                    //no matter what the status, move to the next part of the task
                    return await ProcessTaskResponseAsync(response, taskLink, originalDocumentResource);

                case TaskStatus.Failed:
                    // Failed tasks go to the overridable hook: the default below throws, while
                    // DocumentEntityRepository returns the server messages as an error result.
                    return await HandleFailedScenario(taskResponseModel);

                case TaskStatus.Timeout:
                    // Timeout and TechnicalError are never returned as results; each leaves as an
                    // exception with its own code.
                    throw new TimeoutException(BusinessExceptionCode.Timeout);

                case TaskStatus.TechnicalError:
                    throw new BusinessException(BusinessExceptionCode.TaskResponseModelError);

                default:
                    // Every other status ends the task. When HasNextLinkExceptLinking is false the
                    // process itself is updated from the task links; otherwise only the session
                    // links are.
                    if (!taskResponseModel.Response.HasNextLinkExceptLinking())
                    {
                        await UpdateProcessAsync(taskResponseModel.Response.Links);

                        Message message = taskResponseModel.Response.Messages.FirstOrDefault();
                        if (message != null)
                        {
                            // Only the first message is raised, as a RecoverableDeadEndError
                            // carrying its code, title and description; with no message the code
                            // falls through to the error result below.
                            throw new RecoverableDeadEndError(message.Code, message.Title, message.Description);
                        }
                    }
                    else
                    {
                        IProcess process = Application.CurrentSession.SessionProcess;
                        await UpdateLinks(process, taskResponseModel.Response.Links);
                    }

                    // Reached with a next link, or with no next link and no message; both return
                    // an error result holding every message and link of the task.
                    return new BusinessResult<TResponse>(new BusinessErrorModel(taskResponseModel.Response.Messages,
                                                                                taskResponseModel.Response.Links));
            }
        }

        /// <summary>
        /// Handles a task that failed
        /// </summary>
        /// <param name="taskResponseModel">The failed task</param>
        /// <returns>Asynchronous business result</returns>
        protected virtual Task<BusinessResult<TResponse>> HandleFailedScenario(BusinessResult<BusinessTaskResponseModel> taskResponseModel)
        {
            throw new BusinessException(BusinessExceptionCode.TaskResponseModelFail);
        }
    }
}
