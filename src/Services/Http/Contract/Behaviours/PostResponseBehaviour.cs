/*
 * Defines an abstract step that takes an HTTP response and asynchronously returns a response in
 * its place.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace pribeRel.Services.Http.Contract.Behaviours
{
    public abstract class PostResponseBehaviour
    {
        public abstract Task<HttpResponseMessage> ApplyToResponseAsync(HttpResponseMessage response);
    }
}
