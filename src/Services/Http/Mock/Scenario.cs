/*
 * Describes one canned response in a scenarios file: when it applies, how long to wait, which
 * status and headers to send, and which resource holds the body.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace pribeRel.Services.Http.Mock
{
    public class Scenario
    {
        [JsonProperty("criteria")]
        public Criteria[] Criteria { get; set; }

        [JsonProperty("delay")]
        public int Delay { get; set; }

        [JsonProperty("statusCode")]
        public int StatusCode { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("response")]
        public string Response { get; set; }

        [JsonProperty("headers")]
        public IDictionary<string, string> Headers { get; set; }

        /// <summary>
        /// The defaults keep Criteria and Headers non-null when the JSON omits them. GetResponse
        /// and GetResponseForScenario use both without null checks.
        /// </summary>
        public Scenario()
        {
            Criteria = new Criteria[]{};
            Headers = new Dictionary<string, string>();
        }
    }
}
