/*
 * Runs after each response in the HTTP pipeline and feeds ServerDateTime with the server's time,
 * logging the value it uses.
 */
using System.Net.Http;
using System.Threading.Tasks;
using pribeRel.Core.Exceptions;
using pribeRel.Services.Date;
using pribeRel.Services.Http.Contract;
using pribeRel.Services.Http.Contract.Behaviours;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Services.Http.Implementation.Behaviours
{
    /// <summary>
    /// Sets the server time from the Date header (plus Age) of each response; a response without one fails with NWK000002
    /// </summary>
    public class DateTimeSynchronisationBehaviour : PostResponseBehaviour
    {
        private readonly ILogger _logger;

        public DateTimeSynchronisationBehaviour(ILogger logger)
        {
            _logger = logger;
        }

        public override Task<HttpResponseMessage> ApplyToResponseAsync(HttpResponseMessage response)
        {
            var date = response.Headers.Date;
            // Without a Date header no time can be derived, so the response is rejected as a coded
            // error instead of being passed on.
            if (!date.HasValue)
                throw new CodedException(HttpExceptionCodes.NWK000002.ToString(), "", HttpExceptionCodes.NWK000002.GetDescription());

            // Age is how long a cached response has been held, so adding it gives the time now:
            // Date 10:00:00 with Age 30 s yields 10:00:30.
            var serverCurrentTime = response.Headers.Age.HasValue ? date.Value.Add(response.Headers.Age.Value) : date.Value;
            _logger.Info($"Synchronising with server time {serverCurrentTime.UtcDateTime:O}");
            ServerDateTime.Synchronise(serverCurrentTime.UtcDateTime);
            // The response passes on unchanged.
            return Task.FromResult(response);
        }
    }
}
