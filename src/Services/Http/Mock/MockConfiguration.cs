/*
 * Holds the root of a test case's configuration.json: the resource name of its setup JSON and the
 * URL-to-scenarios entries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace pribeRel.Services.Http.Mock
{
    public class MockConfiguration
    {
        [JsonProperty("setup")]
        public string Setup { get; set; }

        /// <summary>
        /// The JSON key is the property name itself, "UriConfigs", not camelCase like the other
        /// keys.
        /// </summary>
        [JsonProperty(nameof(UriConfigs))]
        public IEnumerable<UriConfig> UriConfigs { get; set; }

    }
}
