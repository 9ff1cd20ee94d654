/*
 * Serves canned HTTP responses for a chosen test case from embedded scenario files. Setup must run
 * first: it caches the default folder, reads configuration.json, and builds a table from URL
 * template and method to a scenarios file with its own hit counter. It also applies the setup's
 * certificate flag, log settings and crash data. For each request, GetResponse finds the template
 * that matches the path, gathers the body fields and URI variables, and reparses the scenarios
 * file. It then returns the first scenario whose criteria pass, following 303 redirects as new GET
 * requests. Every file lookup goes through GetContent, which tries the test case first and then
 * the shared defaults.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using pribeRel.Core.Exceptions;
using pribeRel.Services.Http.Contract;
using pribeRel.Services.Log.Contract;
using pribeRel.Services.Uri.Contract;
using Newtonsoft.Json;

namespace pribeRel.Services.Http.Mock
{
    public class MockProcessor
    {
        /// <summary>
        /// Accepts a comparator made of the characters &lt;&gt;=! or % followed by a whole number,
        /// for example "&gt;= 12" gives "&gt;=" and "12". A comparator the switch does not know,
        /// such as "&lt;&gt;", passes this pattern and is rejected later.
        /// </summary>
        private const string HitCountParseRegex = @"^\s*([<>=!%]+)\s*(\d+)\s*$";
        private const string DefaultScenarioFolder = "default";
        /// <summary>
        /// This is static, so the default folder is loaded once and shared by all instances.
        /// GetContent dereferences it, so CacheDefaultData or Setup must run before any lookup.
        /// </summary>
        private static IDictionary<string, string> _defaultContent = null;
        private string _testCaseName = null;
        /// <summary>
        /// Maps URL template to upper-case method to scenarios location. Setup clears and rebuilds
        /// it, which also resets every hit count.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, ScenariosLocation>> _requests
            = new Dictionary<string, Dictionary<string, ScenariosLocation>>();
        private readonly MockFileManager _fileManager = null;
        private readonly UriHandler _uriHandler;
        private readonly ILogger _logger = null;
        /// <summary>
        /// While this is true, GetResponse fails every request with CER000001 before it looks
        /// anything up.
        /// </summary>
        public bool TransportCertificateInvalid = false;
        private readonly ICrashReporter _crashReporter;

        public static void CacheDefaultData()
        {
            _defaultContent = new MockFileManager().GetFilesAndContent(DefaultScenarioFolder);
        }

        /// <summary>
        /// For test case "login" and resource "configuration.json", the method looks for the
        /// embedded "login.configuration.json" first. It then tries the default-folder entry
        /// "configuration.json" with separators turned into dots, and returns an empty string if
        /// neither exists.
        /// </summary>
        private string GetContent(string resource)
        {
            var testCaseResource = _testCaseName + "." + resource;
            if (_fileManager.IsFilePresent(testCaseResource))
                return _fileManager.GetFileContents(testCaseResource);
            if (_defaultContent.TryGetValue(resource?.Replace('/', '.').Replace('\\', '.') ?? "", out var content))
                return content;
            return string.Empty;
        }

        public MockProcessor(IUriService uriService, ILogger logger, ICrashReporter crashReporter)
        {
            _fileManager = new MockFileManager();
            _logger = logger;
            _uriHandler = new UriHandler(uriService);
            _crashReporter = crashReporter;
        }

        /// <summary>
        /// When a config entry gives no folder, the test-case name is used. A later entry with the
        /// same URL and method replaces an earlier one.
        /// </summary>
        public Setup Setup(string testCaseName)
        {
            _testCaseName = testCaseName;

            if (_defaultContent == null)
                CacheDefaultData();

            var mockConfiguration
                = JsonConvert.DeserializeObject<MockConfiguration>(GetContent("configuration.json"));
            if (mockConfiguration == null)
                throw new MockError("MCK000001", "Configuration error", "Failed to deserialise ");
            _requests.Clear();
            foreach (var config in mockConfiguration.UriConfigs)
            {
                if (string.IsNullOrEmpty(config.Folder))
                    config.Folder = testCaseName;
                ProcessConfig(config);
            }
            var setup = JsonConvert.DeserializeObject<Setup>(GetContent(mockConfiguration.Setup));
            TransportCertificateInvalid = setup.TransportCertificateInvalid;
            SetupLogConfig(setup.LogLevel, setup.LogSensitive);

            // The identifiers are split on commas with no trimming, so "a,b" writes log-a.txt and
            // log-b.txt. When the setting is blank, every crash the reporter already holds is
            // removed, so one case's crashes don't carry into the next.
            if (!string.IsNullOrWhiteSpace(setup.CrashIdentifiers))
                CreateCrashes(setup.CrashIdentifiers.Split(','));
            else
                foreach (var identifier in _crashReporter.GetCrashedLogIdentifiers())
                    _crashReporter.Remove(identifier);
            return setup;
        }

        private void SetupLogConfig(LogLevel logLevel, bool logSensitive)
        {
            var logConfig = new MockLogConfig
            {
                Level = logLevel,
                LogSensitive = logSensitive,
            };

            _logger.Update(logConfig);
        }

        /// <summary>
        /// Each identifier gets a stub log file in the logger's logs directory and is registered
        /// with the crash reporter.
        /// </summary>
        private void CreateCrashes(string[] identifiers)
        {
            foreach (var identifier in identifiers)
            {
                var filePath = Path.Combine(_logger.GetLogsDirectory(), $"log-{identifier}.txt");
                File.WriteAllText(filePath, "Test crash data for crash identifier " + identifier);
                _crashReporter.Add(identifier);
            }
        }

        /// <summary>
        /// The method defaults to POST and the file to "scenarios.json". The method is upper-cased
        /// because GetResponse compares it case-sensitively with HttpMethod.ToString().
        /// </summary>
        private void ProcessConfig(UriConfig config)
        {
            var url = config.Url ?? throw new ArgumentException("Url in config cannot be null");
            var method = (config.Method ?? "POST").ToUpper();
            var folder = config.Folder;
            var file = config.Scenarios ?? "scenarios.json";
            if (!_requests.ContainsKey(url))
                _requests[url] = new Dictionary<string, ScenariosLocation>();
            _requests[url][method] = new ScenariosLocation(folder, file);
        }

        public async Task<HttpResponseMessage> GetResponse(HttpRequestMessage request)
        {
            if (TransportCertificateInvalid)
            {
                throw new CodedException(HttpExceptionCodes.CER000001.ToString(), "",
                    HttpExceptionCodes.CER000001.GetDescription());
            }

            ScenariosLocation scenariosLocation = null;
            IDictionary<string, string> uriVariables = null;
            // The result is the first template, in dictionary enumeration order, that matches the
            // path and also has an entry for this method. A template that matches the path but not
            // the method does not stop the search.
            foreach (var requestedUrl in _requests.Keys)
            {
                var match = _uriHandler.Match(requestedUrl, request.RequestUri.AbsolutePath);
                if (match.Match)
                {
                    var method = request.Method.ToString();
                    scenariosLocation = _requests[requestedUrl].FirstOrDefault(it => it.Key.Equals(method)).Value;
                    if (scenariosLocation != null)
                    {
                        uriVariables = match.BoundVariables;
                        break;
                    }
                }
            }
            if (scenariosLocation == null)
                throw new MockError("MCK000001", "",
                    "Could not find scenarios file for request to " + request.RequestUri.AbsolutePath);

            var criteriaParameters = GetCriteriaParameters(await GetBodyParameters(request), uriVariables);

            IEnumerable<Scenario> scenarios = null;
            try
            {
                // The file is parsed again on every request, so its contents are re-read each time
                // and only the hit counter carries over between calls.
                scenarios = JsonConvert.DeserializeObject<IEnumerable<Scenario>>(
                    GetContent(scenariosLocation.ScenarioFile));
            }
            catch (Exception ex)
            {
                throw new MockError("MCK000001", "Scenario JSON error",
                    "Failed to deserialize " + scenariosLocation.ScenarioFile, ex);
            }
            // The counter goes up before the criteria are checked, so the first request sees 1. It
            // is shared by every scenario in the file, so with ["< 3"] a scenario matches only the
            // first two calls to that URL and method.
            scenariosLocation.HitCount++;
            foreach (var scenario in scenarios)
            {
                var isMatched = false;
                try
                {
                    // A scenario with null criteria always matches. An omitted criteria key keeps
                    // the constructor's empty array, which IsAMatch also accepts.
                    isMatched = scenario.Criteria == null || IsAMatch(scenario.Criteria, criteriaParameters, scenariosLocation);
                }
                catch (Exception ex)
                {
                    throw new MockError("MCK000001", "Scenario criteria error",
                        $"Failed to evaluate criteria for scenario \"{scenario.Name}\" of {scenariosLocation.ScenarioFile}",
                        ex);
                }
                if (isMatched)
                {
                    if (scenario.StatusCode == 303 && scenario.Headers.TryGetValue("Location", out var redirectLocation))
                    {
                        if (!redirectLocation.ToLower().StartsWith("http", StringComparison.CurrentCulture))
                        {
                            redirectLocation = request.RequestUri.GetLeftPart(UriPartial.Authority) + redirectLocation;
                        }

                        var newGetRequest = new HttpRequestMessage(HttpMethod.Get, redirectLocation);

                        foreach (var header in request.Headers)
                        {
                            newGetRequest.Headers.Add(header.Key, header.Value);
                        }

                        return await GetResponse(newGetRequest);
                    }

                    return GetResponseForScenario(scenario, scenariosLocation, request);
                }
            }

            throw new MockError("MCK000001", "Scenario criteria fallthrough",
                "No scenario in " + scenariosLocation.ScenarioFile + " matched criteria for request " +
                request.RequestUri.AbsolutePath);
        }

        /// <summary>
        /// Only POST bodies are read; for other methods the result is null. The body is treated as
        /// form fields only when the first Content-Type value is exactly
        /// "application/x-www-form-urlencoded"; any other value is parsed as a JSON object.
        /// </summary>
        private async Task<IDictionary<string, object>> GetBodyParameters(HttpRequestMessage request)
        {
            IDictionary<string, object> bodyDictionary = null;
            if (request.Method == HttpMethod.Post)
            {
                var requestBody = await request.Content.ReadAsStringAsync();
                request.Content.Headers.TryGetValues("Content-Type", out var contentType);
                if (contentType?.FirstOrDefault() == "application/x-www-form-urlencoded")
                {
                    // The whole body is unescaped before it is split into fields.
                    var encodedRequestBody = System.Uri.UnescapeDataString(requestBody);
                    bodyDictionary = _uriHandler.DecodeParameters(encodedRequestBody)
                        .ToDictionary(it => it.Key, it => (object)it.Value);
                }
                else
                {
                    bodyDictionary = JsonConvert.DeserializeObject<IDictionary<string, object>>(requestBody);
                }
            }
            return bodyDictionary;
        }

        /// <summary>
        /// Body fields are copied first and URI variables are added after them. Dictionary.Add
        /// throws if a URI variable has the same name as a body field.
        /// </summary>
        private IDictionary<string, object> GetCriteriaParameters(IDictionary<string, object> responseBody, IDictionary<string, string> uriVariables)
        {
            var criteriaDictionary = new Dictionary<string, object>(responseBody ?? new Dictionary<string, object>());
            if (uriVariables != null)
            {
                foreach (var variable in uriVariables)
                {
                    criteriaDictionary.Add(variable.Key, variable.Value);
                }
            }

            return criteriaDictionary;
        }

        private HttpResponseMessage GetResponseForScenario(Scenario scenario, ScenariosLocation location, HttpRequestMessage request)
        {
            // Delay is in seconds and blocks the calling thread, so a delay of 2 waits 2000 ms.
            if (scenario.Delay > 0)
                Thread.Sleep(scenario.Delay * 1000);
            try
            {
                var message = new HttpResponseMessage((System.Net.HttpStatusCode)scenario.StatusCode);
                var code = message.StatusCode;
                // A status code of 0 has no enum name, so ToString gives "0". It is reported as
                // NWK000003, and because it is a CodedException the filter below lets it through
                // unwrapped.
                if (code.ToString().Equals("0"))
                {
                    var errCode = HttpExceptionCodes.NWK000003;
                    throw new CodedException(errCode.ToString(), "", HttpExceptionCodes.NWK000003.GetDescription());
                }
                // A missing response file gives an empty body, because GetContent falls back to an
                // empty string.
                var content = scenario.Response == null ? String.Empty : GetContent(scenario.Response);
                message.Content = new StringContent(content);
                foreach (var header in scenario.Headers)
                {
                    if (header.Key == "Location")
                    {
                        var value = header.Value;
                        if (!value.ToLower().StartsWith("http", StringComparison.CurrentCulture))
                        {
                            value = request.RequestUri.GetLeftPart(UriPartial.Authority) + value;
                        }

                        message.Headers.Add(header.Key, value);

                    }
                    else if (header.Key == "Date")
                    {
                        // The text is parsed with Convert.ToDateTime and stored as a UTC offset.
                        var stringDate = header.Value;
                        var date = Convert.ToDateTime(stringDate);
                        message.Headers.Date = new DateTimeOffset(date.ToUniversalTime());
                    }
                    else
                    {
                        try
                        {
                            message.Headers.Add(header.Key, header.Value);
                        }
                        catch (InvalidOperationException)
                        {
                            // Headers that HttpResponseMessage.Headers rejects, such as
                            // Content-Type, go on the content instead, replacing any default the
                            // StringContent already set.
                            message.Content.Headers.Remove(header.Key);
                            message.Content.Headers.Add(header.Key, header.Value);
                        }
                    }
                }

                return message;
            }
            catch (Exception ex) when (!(ex is CodedException))
            {
                throw new MockError("MCK000001", "Get file contents error",
                    "Failed to get file contents " + location.Folder + "/" + scenario.Response, ex);
            }
        }

        /// <summary>
        /// Every expression must hold, so ["&gt;= 2", "&lt; 5"] matches hit counts 2 to 4. A
        /// missing or empty list always passes.
        /// </summary>
        private bool IsHitCountMatched(Criteria criteria, int actualHitCount)
        {
            if (criteria.HitCount == null || !criteria.HitCount.Any())
                return true;

            return criteria.HitCount.All(hc => EvaluateHitCountCriteria(hc, actualHitCount));
        }

        private bool EvaluateHitCountCriteria(string hitCountCriteria, int actualHitCount)
        {
            var match = new Regex(HitCountParseRegex).Match(hitCountCriteria ?? "");
            if (!match.Success || match.Groups.Count != 3)
            {
                throw new InvalidOperationException(
                    "hitCount criteria be the form \"[comparator] [number]\" e.g. \"< 3\", \">= 12\" \"== 25\"");
            }
            var comparator = match.Groups[1].Captures[0].Value;
            var hitCount = Convert.ToInt32(match.Groups[2].Captures[0].Value);
            switch (comparator)
            {
                case "<":
                    return actualHitCount < hitCount;
                case "<=":
                    return actualHitCount <= hitCount;
                case ">":
                    return actualHitCount > hitCount;
                case ">=":
                    return actualHitCount >= hitCount;
                case "==":
                    return actualHitCount == hitCount;
                case "!=":
                    return actualHitCount != hitCount;
                // "% 3" matches hit counts 3, 6, 9 and so on, and "!% 2" matches odd counts. A
                // divisor of 0 throws DivideByZeroException, which GetResponse wraps as a criteria
                // error.
                case "%":
                    return actualHitCount % hitCount == 0;
                case "!%":
                    return actualHitCount % hitCount != 0;
            }
            throw new InvalidOperationException(
                    "hitCount criteria operation must be one of: <, >, <=, >=, ==, !=, % or !%");
        }

        /// <summary>
        /// Each criterion checks its hit count first. A null or "*" value then skips the field
        /// check, so such a criterion tests the hit count only.
        /// </summary>
        private bool IsAMatch(Criteria[] criterias, IDictionary<string, object> body, ScenariosLocation scenariosLocation)
        {
            var any = "*";
            foreach (var expectedCriteria in criterias)
            {
                if (!IsHitCountMatched(expectedCriteria, scenariosLocation.HitCount))
                    return false;
                var value = expectedCriteria.Value?.ToString();
                if (value == null || value == any)
                    continue;
                var actual = GetValueFromJson(expectedCriteria.Field, body);
                // The comparison is an exact, case-sensitive match on ToString(). A JSON true is
                // deserialised as a bool, so its text is "True" and the criterion value must be
                // "True".
                if (actual?.ToString() != value)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// A dotted path such as "user.name" reads body["user"]. A JObject there is converted to a
        /// dictionary before "name" is read from it. A null field or a missing step gives null.
        /// </summary>
        private object GetValueFromJson(string field, IDictionary<string, object> json)
        {
            var jsonPaths = field?.Split('.') ?? Array.Empty<string>();
            var currentJson = json;
            object value = null;
            foreach (var jsonPath in jsonPaths)
            {
                value = GetValueForFieldPathComponent(jsonPath, currentJson);
                if (value == null)
                    return null;
                if (value is Newtonsoft.Json.Linq.JObject nested)
                    currentJson = nested.ToObject<IDictionary<string, object>>();
            }

            return value;
        }

        /// <summary>
        /// An exact key is tried before its invariant upper-case form, so "id" also finds "ID".
        /// </summary>
        private object GetValueForFieldPathComponent(string path, IDictionary<string, object> json)
        {
            if (json.ContainsKey(path))
                return json[path];
            var upperCaseKey = path.ToUpper(CultureInfo.InvariantCulture);
            if (json.ContainsKey(upperCaseKey))
                return json[upperCaseKey];

            return null;
        }
    }
}
