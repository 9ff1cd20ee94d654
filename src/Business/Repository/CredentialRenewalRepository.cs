/*
 * Sends a credential renewal request to the backend. It checks that the returned payload parses as
 * the type expected for the returned status. Failure responses become an unprocessable business
 * result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using AutoMapper;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Model;
using pribeRel.Services.Api.Contract;
using pribeRel.Services.Api.Contract.Model;
using pribeRel.Services.Api.Contract.Model.Credential;
using pribeRel.Services.Log.Contract;
using Newtonsoft.Json;

// perform repository action against the BE

namespace pribeRel.Business.Repository
{
    public class CredentialRenewalRepository : EntityRepository<CredentialRenewalModel, EmptyBusinessResponseModel,
        CredentialRenewalRequestModel, StringResponseModel>
    {
        public CredentialRenewalRepository(IMapper mapper,
            ILogger logger,
            IAPIGateway apiGateway,
            IApplication application) : base(mapper, logger, apiGateway, application)
        {
        }

        public override async Task<BusinessResult<EmptyBusinessResponseModel>> CreateAsync(
            CredentialRenewalModel model, ResourceLink resourceLink)
        {
            try
            {
                // The business model is turned into the API request, and the business link is
                // mapped to an API link before the call.
                ApiResult<StringResponseModel> apiResult = await APIGateway.CreateRequestAsync<
                        CredentialRenewalRequestModel, StringResponseModel>(
                    CreateApiRequestModel(model), Mapper.Map<pribeRel.Services.Api.Contract.Model.Link>(resourceLink)
                );

                // The resource data is JSON whose type depends on the status. For issue-required
                // and no-action, it is an issue statement. For an NFC task, it is a renewal task.
                // The parsed object is only validated here and is not kept. The result is built
                // from apiResult by ProcessApiResponseAsync.
                if (apiResult.ResourceStatus == ResourceStatus.IssueRequired ||
                    apiResult.ResourceStatus == ResourceStatus.NoActionRequired)
                {
                    var statementResponseModel =
                        JsonConvert.DeserializeObject<Services.Api.Contract.Model.Credential.CredentialIssueStatementResponseModel>(apiResult.Resource.Data);
                    statementResponseModel.Validate();
                }
                else if (apiResult.ResourceStatus == ResourceStatus.NfcTaskRequired)
                {
                    var credentialRenewalTaskResponseModel =
                        JsonConvert.DeserializeObject<CredentialRenewalTaskResponseModel>(apiResult.Resource.Data);
                    credentialRenewalTaskResponseModel.Validate();
                }

                return await ProcessApiResponseAsync(apiResult, apiResult.ResourceLocation);

            }
            catch (ApiHttpException e)
            {
                // Only ApiHttpException is converted, using the overridable
                // GetProcessErrorException. Other exceptions propagate unchanged.
                throw GetProcessErrorException(e);
            }
        }

        protected override async Task<BusinessResult<T>> CheckForFailures<T, E>(ApiResult<E> result)
        {
            // Only FailResponse is handled here. Every other status keeps the base behaviour.
            if (result.ResourceStatus != ResourceStatus.FailResponse)
                return await base.CheckForFailures<T, E>(result);
            
            ApiErrorResponseModel responseModel = result.Error;
            var links = Mapper.Map<IEnumerable<ResourceLink>>(responseModel.Links);
            // The error's messages and links are mapped to business types, so callers get the
            // backend's explanation and follow-up links.
            return new UnprocessableBusinessResult<T>(new BusinessErrorModel(
                Mapper.Map<IEnumerable<Contract.Common.Application.Message>>(responseModel.Messages), links));
        }
    }
}
