/*
 * Works out the server's current time from each mock response and sets the app-wide server clock
 * to it, then returns the response unchanged. It runs as one of the post-response steps that the
 * mock HTTP service applies after each request.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using pribeRel.Core.Exceptions;
using pribeRel.Services.Date;
using pribeRel.Services.Http.Contract.Behaviours;
using pribeRel.Services.Http.Contract;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Services.Http.Mock.Behaviours
{
    public class MockDateTimeSynchronisationBehaviour :  PostResponseBehaviour
    {
        private ILogger _logger;

        public MockDateTimeSynchronisationBehaviour(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// The server time is the Date header plus the Age header when both are present, for
        /// example Date 10:00:00 and Age 30 s give 10:00:30. It is Date alone when Age is absent,
        /// and the local UTC clock when Date is absent. A CodedException raised here is rethrown as
        /// is; any other exception is wrapped as NWK000002 with the original as its inner
        /// exception.
        /// </summary>
        public override Task<HttpResponseMessage> ApplyToResponseAsync(HttpResponseMessage response)
        {
            try
            {
                var age = response.Headers.Age;
                var date = response.Headers.Date;
                var serverCurrentTime = date.HasValue ? age.HasValue ? date.Value.Add(age.Value) : date.Value : (DateTimeOffset) DateTime.UtcNow;

                _logger.Info($"Synchronising with server time {serverCurrentTime.UtcDateTime:O}");

                ServerDateTime.Synchronise(serverCurrentTime.UtcDateTime);
                return Task.FromResult(response);
            }
            catch (Exception ex)
            {
                if (ex is CodedException)
                    throw;
                throw new CodedException(HttpExceptionCodes.NWK000002.ToString(), "",
                    HttpExceptionCodes.NWK000002.GetDescription(), ex);
            }
        }
    }
}
