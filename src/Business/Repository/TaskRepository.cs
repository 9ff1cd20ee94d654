/*
 * Reads and sends task resources through EntityRepository. On a successful task response that
 * carries links, it replaces the session process's links with them. Process id, current resource
 * and state are left untouched, unlike the Poi path.
 */
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Model;
using pribeRel.Services.Api.Contract;
using pribeRel.Services.Api.Contract.Model;
using pribeRel.Services.Api.Contract.Model.Task;

namespace pribeRel.Business.Repository
{
    public class TaskRepository :
        EntityRepository<EmptyRequestModel, BusinessTaskResponseModel, EmptyApiRequestModel, TaskResponseModel>
    {
        public TaskRepository(IMapper mapper, Services.Log.Contract.ILogger logger, IAPIGateway apiGateway,
            IApplication application) : base(mapper, logger, apiGateway, application)
        {
        }

        /// <summary>
        /// Replaces the base flow. Failures still short-circuit first, but Poi models no longer
        /// trigger a process update.
        /// </summary>
        protected override async Task<BusinessResult<T>> ProcessApiResponseAsync<T, E>(
            Services.Api.Contract.ApiResult<E> result, string currentResource)
        {
            var failedResult = await CheckForFailures<T, E>(result);
            if (failedResult != null)
            {
                return failedResult;
            }

            // A null or empty link list leaves the existing process links in place instead of
            // clearing them.
            if (result.Resource is TaskResponseModel response && response.Links != null && response.Links.Any())
            {
                var links = Mapper.Map<System.Collections.Generic.IEnumerable<ResourceLink>>(response.Links);

                await UpdateLinks(Application.CurrentSession.SessionProcess, links);
            }

            // Always maps result.Resource, even when T is EmptyResponseModel.
            return new BusinessResult<T>(Mapper.Map<T>(result.Resource));
        }
    }
}
