/*
 * Event repository that changes how one backend error is surfaced. EVENT_ALREADY_ACCEPTED comes
 * back as the original ApiHttpException, not the base conversion. This lets callers detect that
 * case by its code.
 */
using System;
using AutoMapper;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Model;
using pribeRel.Services.Api.Contract;
using pribeRel.Services.Api.Contract.Model;
using pribeRel.Services.Api.Contract.Model.Event;
using pribeRel.Services.Log.Contract;
using pribeRel.Core.Exceptions;

// perform repository action against the BE

namespace pribeRel.Business.Repository
{
    public class EventRepository : EntityRepository<EmptyRequestModel, InboundEventModel, EmptyApiRequestModel, EventResponseModel>
    {
        public EventRepository(IMapper mapper,
            ILogger logger,
            IAPIGateway apiGateway,
            IApplication application) : base(mapper, logger, apiGateway, application) { }
      
        protected override Exception GetProcessErrorException(ApiHttpException apiHttpException)
        {
            // Every code other than EVENT_ALREADY_ACCEPTED goes through the base conversion.
            return apiHttpException.Code == InvalidApiResponseCode.EVENT_ALREADY_ACCEPTED ?
                apiHttpException : base.GetProcessErrorException(apiHttpException);
        }
    }
}
