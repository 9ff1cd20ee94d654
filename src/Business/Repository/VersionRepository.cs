/*
 * Reads the system version resource through the readable base. Every HTTP error from that request
 * is turned into one fixed dead-end error.
 */
using System.Linq;
using AutoMapper;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Model;
using pribeRel.Services.Api.Contract;
using pribeRel.Services.Api.Contract.Model;
using pribeRel.Services.Api.Contract.Model.System.Version;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Business.Repository
{
    public class VersionRepository : ReadableEntityRepository<Contract.Model.VersionResponseModel, Services.Api.Contract.Model.System.Version.VersionResponseModel>
    {
        public VersionRepository(IMapper mapper, ILogger logger,
            IAPIGateway apiGateway, IApplication application) : base(mapper, apiGateway, application, logger)
        {
        }

        /// <summary>
        /// Ignores apiHttpException.Code entirely, so no code ever yields the base's
        /// ProcessFailedException here.
        /// </summary>
        protected override System.Exception GetProcessErrorException(ApiHttpException apiHttpException)
        {
            var messages = Mapper
                .Map<System.Collections.Generic.IEnumerable<Message>>(apiHttpException.Model.Messages);

            // Keeps only the first message's code and pairs it with fixed title and body text. The
            // body contains HTML line breaks. An empty Messages list makes First throw
            // InvalidOperationException.
            return new DeadEndError(messages.First().Code,
                "System error",
                "An error has occurred while processing your request.<br><br>Close the app and try again.");
        }
    }
}
