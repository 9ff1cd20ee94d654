/*
 * Builds the request once, at construction: the model becomes UTF-8 JSON bytes, and a JSON
 * Content-Type is added unless the caller already set one. Log writes the method, the address and
 * the body at debug level.
 */
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using pribeRel.Services.Api.Contract.Model;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Services.Api.Contract
{
    /// <summary>
    /// A request to the API over HTTP: the link says where and how, the model is sent as JSON
    /// </summary>
    public class ApiHttpRequest<I> : IApiRequest<I> where I : ApiRequestModel
    {
        public Link Link { get; }

        public byte[] Payload { get; }

        public IDictionary<string, string> Headers { get; }

        public string SessionId { get; }

        public ApiHttpRequest(Link link, I model, string sessionId, IDictionary<string, string> headers = null)
        {
            Link = link;
            SessionId = sessionId;
            // A caller's dictionary is used as it is, not copied, so adding Content-Type below
            // also changes the caller's dictionary.
            Headers = headers ?? new Dictionary<string, string>();
            // A null model leaves Payload null and adds no Content-Type.
            if (model != null)
            {
                Payload = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(model));
                if (!Headers.ContainsKey("Content-Type"))
                    Headers["Content-Type"] = "application/json";
            }
        }

        public void Log(ILogger logger)
        {
            logger.Debug($"API request {Link.Method} {Link.Location}");
            if (Payload != null)
                logger.Debug(Encoding.UTF8.GetString(Payload), true);
        }
    }
}
