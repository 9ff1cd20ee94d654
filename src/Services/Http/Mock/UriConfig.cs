/*
 * Maps one URL template and method to a scenarios file in the mock configuration.
 */
using Newtonsoft.Json;

namespace pribeRel.Services.Http.Mock
{
    /// <summary>
    /// Url is required. Method defaults to POST, Folder to the test-case name and Scenarios to
    /// "scenarios.json"; MockProcessor applies these defaults.
    /// </summary>
    public class UriConfig
    {
        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("method")]
        public string Method { get; set; }

        [JsonProperty("folder")]
        public string Folder { get; set; }

        [JsonProperty("scenarios")]
        public string Scenarios { get; set; }
    }
}
