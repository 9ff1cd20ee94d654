/*
 * Submits credentials through the asynchronous create-and-poll flow, using two pairs of models
 * that share the names CredentialRequestModel and CredentialResponseModel and are told apart by
 * namespace: the Contract.Model pair on the business side, the Services API pair on the wire. Task
 * replies are read as CredentialTaskResponseModel. Its base is AsynchronousEntityRepository rather
 * than the document base, so a Failed task status throws a BusinessException instead of returning
 * an error result.
 */
using System.Threading.Tasks;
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
using pribeRel.Services.Api.Contract.Model.Credential;
using pribeRel.Services.Log.Contract;
using TaskStatus = pribeRel.Business.Contract.Model.TaskStatus;

namespace pribeRel.Business.Repository
{
    /// <summary>
    /// Provides the entity repository for credential
    /// </summary>
    public class CredentialRepository : AsynchronousEntityRepository<Contract.Model.CredentialRequestModel, Contract.Model.CredentialResponseModel, Services.Api.Contract.Model.Credential.CredentialRequestModel, Services.Api.Contract.Model.Credential.CredentialResponseModel, CredentialTaskResponseModel>
    {
        /// <summary>
        /// Only forwards dependencies; nothing is overridden.
        /// </summary>
        public CredentialRepository(IMapper mapper,
                                    ILogger logger,
                                    IAPIGateway apiGateway,
                                    IApplication application,
                                    GetVariationOptionsSpecification variationProcessSpecification,
                                    IReadableRepository<VariationsBusinessResponseModel> variationOptionsRepository,
                                    IIdentityManager identityManager)
            : base(mapper, logger, apiGateway, application, variationProcessSpecification, variationOptionsRepository, identityManager)
        {
        }
    }
}
