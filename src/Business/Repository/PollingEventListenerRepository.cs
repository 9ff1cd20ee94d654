/*
 * Reads inbound event resources over the shared readable repository and changes only how gateway
 * HTTP errors become exceptions.
 */
using AutoMapper;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Model;
using pribeRel.Services.Api.Contract;
using pribeRel.Services.Api.Contract.Model.Event;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Business.Repository
{
    public class PollingEventListenerRepository
        : ReadableEntityRepository<InboundEventModel, EventResponseModel>
    {
        public PollingEventListenerRepository(IMapper mapper, ILogger logger, IAPIGateway apiGateway,
            IApplication application)
            : base(mapper, apiGateway, application, logger)
        {
        }

        protected override System.Exception GetProcessErrorException(ApiHttpException apiHttpException)
        {
            // PollExceeded rethrows the original ApiHttpException, so callers can still catch that
            // type and code. Every other code goes through the base mapping to dead-end or
            // process-failed errors.
            return apiHttpException.Code switch
            {
                InvalidApiResponseCode.PollExceeded => apiHttpException,
                _ => base.GetProcessErrorException(apiHttpException),
            };
        }
    }
}
