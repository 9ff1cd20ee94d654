/*
 * Decides whether a URL fits a URI template, trying exact string equality first, then the template
 * joined to a base URI, and finally System.UriTemplate matching. Only the last route returns the
 * template's bound variables, copied into a dictionary.
 */
using pribeRel.Services.Uri.Contract;
using System;
using System.Collections.Generic;

namespace pribeRel.Services.Uri.Droid
{
    public class UriService : IUriService
    {
        public UriMatchResult Match(string template, string url, string baseUri = "http://localhost")
        {
            if (template == url)
                return new UriMatchResult(true, null);

            if (FrameUrl(baseUri, template) == url)
                return new UriMatchResult(true, null);

            var match = new System.UriTemplate(template).Match(
                new System.Uri(baseUri),
                new System.Uri(url));

            // Null means the url does not fit the template under this base.
            if (match == null)
                return new UriMatchResult(false, null);

            IDictionary<string, string> parameters = new Dictionary<string, string>();
            if (match.BoundVariables.HasKeys())
                foreach (string key in match.BoundVariables.Keys)
                {
                    parameters.Add(key, match.BoundVariables[key]);
                }

            return new UriMatchResult(true, parameters);
        }

        private string FrameUrl(string baseUrl, string contextPath)
        {
            // Templates starting with "http" count as absolute and are used unchanged.
            if (contextPath.StartsWith("http", StringComparison.InvariantCulture))
                return contextPath;

            // Adding a trailing slash here and dropping a leading one below leaves exactly one
            // slash at the join.
            var frameBaseUrl = baseUrl.EndsWith("/", StringComparison.InvariantCulture) ? baseUrl : baseUrl + "/";
            var frameContextPath = contextPath.StartsWith("/", StringComparison.InvariantCulture) ? contextPath.Substring(1) : contextPath;

            return frameBaseUrl + frameContextPath;
        }
    }
}
