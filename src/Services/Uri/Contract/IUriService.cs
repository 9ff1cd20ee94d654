using System.Collections.Generic;

namespace pribeRel.Services.Uri.Contract
{
    public interface IUriService
    {
        /// <summary>
        /// Matches a URL against a URI template such as /api/v1/poi/{poiId}, binding the template's variables
        /// </summary>
        UriMatchResult Match(string template, string url, string baseUri = "http://localhost");
    }

    public class UriMatchResult
    {
        /// <summary>
        /// Check this before BoundVariables.
        /// </summary>
        public bool Match { get; }

        /// <summary>
        /// Null when there is no match, and also when the URL equals the template, framed or not.
        /// </summary>
        public IDictionary<string, string> BoundVariables { get; }

        public UriMatchResult(bool match, IDictionary<string, string> boundVariables)
        {
            Match = match;
            BoundVariables = boundVariables;
        }
    }
}
