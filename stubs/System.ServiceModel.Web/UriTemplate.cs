// Stand-in for System.UriTemplate of Mono's System.ServiceModel.Web, which .NET here lacks: only the members pribeRel calls.
// A template such as /api/{version}/poi/{poiId} matches a candidate whose path, below the base address's path, has as many
// segments, the literal ones equal (ignoring case); each {name} binds its segment, under the upper-cased name.
using System.Collections.Specialized;

namespace System
{
    public class UriTemplate
    {
        private readonly string[] _segments;

        public UriTemplate(string template)
        {
            _segments = Split(template);
        }

        public UriTemplateMatch Match(Uri baseAddress, Uri candidate)
        {
            var basePath = baseAddress.AbsolutePath.TrimEnd('/') + "/";
            var path = Uri.UnescapeDataString(candidate.AbsolutePath);
            if (!(path + "/").StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                return null;

            var segments = Split(path.Substring(basePath.Length - 1));
            if (segments.Length != _segments.Length)
                return null;

            var match = new UriTemplateMatch();
            for (var i = 0; i < segments.Length; i++)
            {
                var part = _segments[i];
                if (part.StartsWith("{") && part.EndsWith("}"))
                    match.BoundVariables.Add(part.Substring(1, part.Length - 2).ToUpperInvariant(), segments[i]);
                else if (!string.Equals(part, segments[i], StringComparison.OrdinalIgnoreCase))
                    return null;
            }
            return match;
        }

        private static string[] Split(string path) =>
            path.Split('?')[0].Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
    }

    public class UriTemplateMatch
    {
        public NameValueCollection BoundVariables { get; } = new NameValueCollection(StringComparer.OrdinalIgnoreCase);
    }
}
