/*
 * Stands in for the real HTTP service. It records every outgoing request, gets a canned response
 * from MockProcessor, and then passes that response through each post-response behaviour in turn.
 * Setup forwards the test-case choice to the processor, and the request history can be read or
 * cleared independently of it.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using pribeRel.Services.Http.Contract;
using pribeRel.Services.Http.Contract.Behaviours;

namespace pribeRel.Services.Http.Mock
{
    public class MockHttpService : IHttpService
    {
        /// <summary>
        /// ConcurrentBag accepts concurrent adds but keeps no order, so the history is a set of
        /// requests, not a timeline.
        /// </summary>
        private readonly ConcurrentBag<HttpRequestMessage> RequestHistory
            = new ConcurrentBag<HttpRequestMessage>();
        private readonly MockProcessor _mockProcessor;
        private readonly IEnumerable<PostResponseBehaviour> _postResponseBehaviours;


        public MockHttpService(MockProcessor mockProcessor, IEnumerable<PostResponseBehaviour> postResponseBehaviours)
        {
            _mockProcessor = mockProcessor;
            _postResponseBehaviours = postResponseBehaviours;
        }

        public async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request)
        {
            RequestHistory.Add(request);
            // Each behaviour receives the output of the one before it, in the enumeration order of
            // the injected collection.
            var response = await _mockProcessor.GetResponse(request);
            foreach (var postResponseBehaviour in _postResponseBehaviours)
                response = await postResponseBehaviour.ApplyToResponseAsync(response);
            return response;
        }

        public Setup Setup(string configFileName) => _mockProcessor.Setup(configFileName);

        public void ClearRequestHistory()
        {
            // Takes items until the bag is empty, because the bag has no clear method here.
            while (RequestHistory.TryTake(out _))
            {
            }
        }

        /// <summary>
        /// Returns a snapshot copy, so later sends don't change a list already returned.
        /// </summary>
        public IEnumerable<HttpRequestMessage> GetRequestHistory() => RequestHistory.ToList();
    }
}
