/*
 * Converts a method name from a request link into an HttpMethod.
 */
using System.Net.Http;

namespace pribeRel.Services.Api.Http.Extensions
{
    internal static class StringExtensions
    {
        internal static HttpMethod GetMethod(this string method)
        {
            if (method == null) return null;
            // Matching ignores case, so "GET" and "Get" both give HttpMethod.Get; other verbs such
            // as PATCH give null, as a null name does.
            switch (method.ToLower())
            {
                case "get":
                    return HttpMethod.Get;
                case "post":
                    return HttpMethod.Post;
                case "put":
                    return HttpMethod.Put;
                case "delete":
                    return HttpMethod.Delete;
                default:
                    return null;
            }
        }
    }
}
