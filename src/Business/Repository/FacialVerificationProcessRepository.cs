/*
 * Starts a facial verification process through the asynchronous repository base, which is given
 * variation and identity dependencies. Two failures become a RecoverableDeadEndError built from
 * the first backend message. One is the process having already been started. The other is a failed
 * task result.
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
using pribeRel.Business.Identity;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace pribeRel.Business.Repository
{
    public class FacialVerificationProcessRepository : AsynchronousEntityRepository<
        FacialVerificationProcessBusinessRequestModel, 
        FacialVerificationProcessBusinessResponseModel,
        FacialVerificationProcessApiRequestModel,
        FacialVerificationProcessApiResponseModel,
        BaseTaskResponseModel>
    {
        public FacialVerificationProcessRepository(IMapper mapper, ILogger logger, IAPIGateway apiGateway,
            IApplication application,
            GetVariationOptionsSpecification variationProcessSpecification,
            IReadableRepository<VariationsBusinessResponseModel> variationOptionsRepository,
            IIdentityManager identityManager ) : base(mapper, logger, apiGateway, application, variationProcessSpecification, variationOptionsRepository, identityManager) { }

        protected override Exception GetProcessErrorException(ApiHttpException apiHttpException)
        {
            // This branch throws rather than returning an exception for the caller to throw.
            // First() throws InvalidOperationException if the error carries no messages.
            if (apiHttpException.Code == InvalidApiResponseCode.PROCESS_ALREADY_INITIATED)
            {
                var message = Mapper.Map<IEnumerable<Message>>(apiHttpException.Model.Messages).First();
                throw new RecoverableDeadEndError(message.Code, message.Title, message.Description);
            }
            return base.GetProcessErrorException(apiHttpException);
        }
        
        /// <summary>
        /// A failed task never yields a result here. It always ends in the exception built from the
        /// first task message, and First() throws if there are no messages.
        /// </summary>
        protected override async Task<BusinessResult<FacialVerificationProcessBusinessResponseModel>> HandleFailedScenario(
            BusinessResult<BusinessTaskResponseModel> taskResponseModel)
        {
                var message = taskResponseModel.Response.Messages.First();
                throw new RecoverableDeadEndError(message.Code, message.Title, message.Description);
        }
    }
}
