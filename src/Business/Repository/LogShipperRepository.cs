/*
 * Sends log shipping requests to the server through the generic EntityRepository and takes a plain
 * string model as the API response.
 */
using AutoMapper;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Model;
using pribeRel.Services.Api.Contract;
using pribeRel.Services.Api.Contract.Model.System.LogShipping;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Business.Repository
{
    /// <summary>
    /// Repository for shipping logs to the server
    /// </summary>
    public class LogShipperRepository : EntityRepository<LogShippingBusinessRequestModel, LogShippingBusinessResponseModel,
        LogShippingRequestModel, StringResponseModel>
    {
        /// <summary>
        /// Needs only the four base dependencies, with no variation or identity services.
        /// </summary>
        public LogShipperRepository(IMapper mapper, ILogger logger, IAPIGateway apiGateway, IApplication application)
            : base(mapper, logger, apiGateway, application)
        {
        }
    }
}
