/*
 * Binds EntityRepository to an exchange that sends empty requests. The API's BaseTaskResponseModel
 * is mapped to an UpdateEmailTaskResponseModel for the business layer.
 */
using AutoMapper;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Model;
using pribeRel.Services.Api.Contract.Model;
using pribeRel.Services.Api.Contract.Model.Task;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Business.Repository
{
    /// <summary>
    /// Only the generic arguments differ from the other update-email repositories, so all request
    /// and response handling comes from the base.
    /// </summary>
    public class ChangeUpdateEmailRepository : EntityRepository<EmptyRequestModel, UpdateEmailTaskResponseModel, EmptyApiRequestModel, BaseTaskResponseModel>
    {
        public ChangeUpdateEmailRepository(IMapper mapper, ILogger logger, IAPIGateway apiGateway, IApplication application) : base(mapper, logger, apiGateway, application)
        {
        }
    }
}
