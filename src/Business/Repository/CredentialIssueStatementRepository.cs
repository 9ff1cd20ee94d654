/*
 * Read-only repository for credential issue statements. The base class does all the work, mapping
 * the API response model to the business model of the same name.
 */
using AutoMapper;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Model;
using pribeRel.Services.Api.Contract;
using pribeRel.Services.Log.Contract;

// perform repository action against the BE

namespace pribeRel.Business.Repository
{
    public class CredentialIssueStatementRepository : ReadableEntityRepository<CredentialIssueStatementResponseModel, Services.Api.Contract.Model.Credential.CredentialIssueStatementResponseModel>
    {
        public CredentialIssueStatementRepository(IMapper mapper,
            ILogger logger,
            IAPIGateway apiGateway,
            IApplication application) : base(mapper, apiGateway, application, logger)
        {
        }
    }
}
