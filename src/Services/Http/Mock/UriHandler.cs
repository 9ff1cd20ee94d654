/*
 * Wraps URI matching and parameter parsing for the mock processor. Templates are matched against
 * request paths through the injected URI service with a fixed localhost base. Form bodies are
 * parsed by turning them into a localhost query string and decoding that string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using pribeRel.Services.Uri.Contract;

namespace pribeRel.Services.Http.Mock
{
    public class UriHandler
    {
        private const string baseUri = "http://localhost";
        private readonly IUriService _uriService;

        public UriHandler(IUriService uriService)
        {
            _uriService = uriService;
        }

        public UriMatchResult Match(string template, string url)
        {
            return _uriService.Match(template, url, baseUri);
        }

        /// <summary>
        /// Pairs are split on '&amp;' or ';' and then on '=' with empty pieces dropped. So
        /// "a=1&amp;a=2&amp;b=x=y&amp;c" gives a "1,2", b "x=y" and c "". Repeated keys are joined
        /// with commas, and a URL with no query gives an empty dictionary.
        /// </summary>
        public IDictionary<string, string> DecodeQueryParameters(string url)
        {
            if (string.IsNullOrEmpty(url))
                throw new ArgumentNullException(nameof(url));
            var uri = new System.Uri(url);

            if (uri == null)
                throw new Exception("Failed to convert to an URI for url: " + url);

            if (uri.Query.Length != 0)
            {
                return uri.Query.TrimStart('?')
                    .Split(new[] { '&', ';' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(parameter => parameter.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries))
                    .GroupBy(parts => parts[0],
                        parts => parts.Length > 2 ? string.Join("=", parts, 1, parts.Length - 1)
                                : parts.Length > 1 ? parts[1] : "")
                    .ToDictionary(grouping => grouping.Key, grouping => string
                        .Join(",", grouping));
            }
            return new Dictionary<string, string>();
        }

        public IDictionary<string, string> DecodeParameters(string paramString)
        {
            if (string.IsNullOrEmpty(paramString))
                throw new ArgumentNullException(nameof(paramString));
            var url = baseUri + "/query?" + paramString;
            return DecodeQueryParameters(url);
        }
    }
}
