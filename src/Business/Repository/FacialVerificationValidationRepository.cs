/*
 * Submits facial verification validation through the asynchronous repository base. It shares the
 * process repository's handling of an already-initiated process. A failed task is returned as a
 * typed business error chosen by the code of its first message.
 */
using System;
using AutoMapper;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Model;
using pribeRel.Business.Contract.Model.FacialVerification;
using pribeRel.Business.Specification.Link.Variation;
using pribeRel.Business.Contract.Model.Variation;
using pribeRel.Services.Api.Contract;
using pribeRel.Services.Api.Contract.Model.FacialVerification;
using pribeRel.Services.Api.Contract.Model.Task;
using pribeRel.Services.Log.Contract;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using pribeRel.Business.Identity;


namespace pribeRel.Business.Repository
{
    public class FacialVerificationValidationRepository : AsynchronousEntityRepository<
        FacialVerificationValidationBusinessRequestModel,
        FacialVerificationValidationBusinessResponseModel,
        FacialVerificationValidationApiRequestModel, 
        FacialVerificationValidationApiResponseModel,
        BaseTaskResponseModel>
    {
        public FacialVerificationValidationRepository(IMapper mapper, ILogger logger, IAPIGateway apiGateway,
            IApplication application,
            GetVariationOptionsSpecification variationProcessSpecification,
            IReadableRepository<VariationsBusinessResponseModel> variationOptionsRepository,
            IIdentityManager identityManager) : base(mapper, logger, apiGateway, application, variationProcessSpecification, variationOptionsRepository, identityManager) { }

        protected override Exception GetProcessErrorException(ApiHttpException apiHttpException)
        {

            // Same as the process repository: the first mapped message becomes a thrown
            // RecoverableDeadEndError. First() throws if the error carries no messages.
            if (apiHttpException.Code == InvalidApiResponseCode.PROCESS_ALREADY_INITIATED)
            {
                var message = Mapper.Map<IEnumerable<Message>>(apiHttpException.Model.Messages).First();
                throw new RecoverableDeadEndError(message.Code, message.Title, message.Description);
            }
            return base.GetProcessErrorException(apiHttpException);
        }
       
        protected override async Task<BusinessResult<FacialVerificationValidationBusinessResponseModel>> HandleFailedScenario(
      BusinessResult<BusinessTaskResponseModel> taskResponseModel)
        {

            // Only the first message's code picks the error type. Every branch still passes on all
            // messages and links.
            Message errorMessage = taskResponseModel.Response.Messages.First();
            switch (errorMessage.Code)
            {
                // Codes are matched as exact strings, including the status suffix in parentheses.
                case "77002 (422)":
                    return new BusinessResult<FacialVerificationValidationBusinessResponseModel>(
                        new FacialVerificationMatchFailedError(taskResponseModel.Response.Messages,
                            taskResponseModel.Response.Links));
                case "45049 (422)":
                    return new BusinessResult<FacialVerificationValidationBusinessResponseModel>(
                        new FacialVerificationMaxAttemptsError(taskResponseModel.Response.Messages,
                            taskResponseModel.Response.Links));
                // Any other code, or a null code, falls back to a plain BusinessErrorModel.
                default:
                    return new BusinessResult<FacialVerificationValidationBusinessResponseModel>(
                        new BusinessErrorModel(taskResponseModel.Response.Messages, taskResponseModel.Response.Links));
            }
        }
    }

}
