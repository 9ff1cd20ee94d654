/*
 * Drives ApiService.SendAsync through a fake HTTP service that records the outgoing request and
 * hands back a canned response, so each test checks one side of the exchange. The status theory
 * sends one body that parses both as a Person and as an error list. For each status code it
 * asserts whether the call returns an ApiResult or throws ApiHttpException, and which reading of
 * the body comes with it. The request theory inspects the recorded HttpRequestMessage: its method,
 * absolute URI, JSON content, and the audit headers taken from FakeHttpConfig and from the
 * request's session id.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using pribeRel.Services.Api.Contract;
using pribeRel.Services.Api.Contract.Model;
using pribeRel.Services.Api.Http;
using pribeRel.Services.Http.Contract;
using Xunit;

namespace pribeRel.Tests
{
    /// <summary>
    /// Config handed to ApiService. The base URL joined with the link's relative location gives the
    /// absolute URI the request test expects, and the name and version are the values expected in
    /// the two audit headers. Both certificates are left null.
    /// </summary>
    internal sealed class FakeHttpConfig : IHttpConfig
    {
        public string BaseUrl { get; set; } = "https://api.example.test/";
        public string ApplicationName { get; set; } = "pribeRel";
        public string ApplicationVersion { get; set; } = "9.8.7";
        public X509Certificate2 ExpiringTransportCertificate { get; set; }
        public X509Certificate2 RenewedTransportCertificate { get; set; }
    }

    public class ApiServiceTests
    {
        /// <summary>
        /// Request model serialised into the JSON body; the request test reads its one property
        /// back out of the sent content.
        /// </summary>
        public class Query : ApiRequestModel
        {
            public string Surname { get; set; }
        }

        /// <summary>
        /// Response model whose Validate does nothing, so any body that deserialises is taken as a
        /// resource.
        /// </summary>
        public class Person : IResponseModel
        {
            public string Name { get; set; }
            public void Validate() { }
        }

        /// <summary>Keeps the request and answers it with the canned response.</summary>
        private sealed class FakeHttpService : IHttpService
        {
            private readonly HttpResponseMessage _response;
            /// <summary>
            /// Null until SendAsync runs; afterwards it holds the request passed in, for the test
            /// to inspect once the call returns.
            /// </summary>
            public HttpRequestMessage Request { get; private set; }

            public FakeHttpService(HttpResponseMessage response) => _response = response;

            public Task<HttpResponseMessage> SendAsync(HttpRequestMessage request)
            {
                Request = request;
                return Task.FromResult(_response);
            }
        }

        /// <summary>
        /// Set as the Location header on every canned response; the status test expects it back as
        /// ResourceLocation.
        /// </summary>
        private const string Location = "https://api.example.test/people/7";

        // Both a Person and an error, so each status shows which reading it gets.
        private const string Body = "{\"Name\":\"Ada\",\"Messages\":[{\"Code\":\"VAL001\",\"Title\":\"Invalid\"}]}";

        /// <summary>
        /// The int is cast to HttpStatusCode so theory rows can pass plain numbers; every response
        /// carries a UTF-8 JSON body and the fixed Location header.
        /// </summary>
        private static HttpResponseMessage Response(int status, string body)
        {
            var response = new HttpResponseMessage((HttpStatusCode)status) { Content = new StringContent(body, Encoding.UTF8, "application/json") };
            response.Headers.Location = new Uri(Location);
            return response;
        }

        /// <summary>
        /// A POST link with a relative location, an optional authentication type and a session id;
        /// the request test expects that id in the session header only when the type is Bearer.
        /// </summary>
        private static ApiHttpRequest<Query> Request(AuthenticationType? authType = null) => new ApiHttpRequest<Query>(
            new Link { Location = "/v1/people", Method = "POST", AuthType = authType }, new Query { Surname = "Lovelace" }, "session-42");

        /// <summary>
        /// A new ApiService is built on every call, so nothing carries over between theory rows.
        /// </summary>
        private static Task<ApiResult<Person>> SendAsync(IHttpService http, AuthenticationType? authType = null) =>
            new ApiService(http, new FakeHttpConfig(), new TestLogger()).SendAsync<Query, Person>(Request(authType));

        /// <summary>
        /// Each row gives the status, the result status expected when the call returns, the
        /// exception code expected when it throws, and whether the body gets read. For example, 422
        /// returns ValidationError with IsSuccessful false and the error list read; 204 returns
        /// NoContent with neither resource nor error read.
        /// </summary>
        [Theory]
        [InlineData(200, ResourceStatus.Success, null, true)]
        [InlineData(201, ResourceStatus.Created, null, true)]
        [InlineData(204, ResourceStatus.NoContent, null, false)]
        [InlineData(422, ResourceStatus.ValidationError, null, true)]
        [InlineData(401, null, InvalidApiResponseCode.Unauthenticated, false)]
        [InlineData(403, null, InvalidApiResponseCode.Unauthorized, false)]
        [InlineData(404, null, InvalidApiResponseCode.ResourceNotFound, false)]
        [InlineData(405, null, InvalidApiResponseCode.MethodNotAllowed, false)]
        [InlineData(406, null, InvalidApiResponseCode.NotAcceptable, false)]
        [InlineData(415, null, InvalidApiResponseCode.UnsupportedMediaType, false)]
        [InlineData(400, null, InvalidApiResponseCode.Exception, true)]
        [InlineData(500, null, InvalidApiResponseCode.Unknown, true)]
        public async Task Status_GivesAResultOrAnException(int status, ResourceStatus? result, InvalidApiResponseCode? thrown, bool readsBody)
        {
            var http = new FakeHttpService(Response(status, Body));

            if (result.HasValue)
            {
                var answer = await SendAsync(http);
                // Among the returned statuses, only ValidationError reads the body as an error;
                // the others read it as a Person when readsBody is set.
                var isError = result == ResourceStatus.ValidationError;
                Assert.Equal((result.Value, Location, !isError), (answer.ResourceStatus, answer.ResourceLocation, answer.IsSuccessful));
                Assert.Equal(readsBody && !isError ? "Ada" : null, answer.Resource?.Name);
                Assert.Equal(readsBody && isError ? "VAL001" : null, answer.Error?.Messages.Single().Code);
            }
            else
            {
                var exception = await Assert.ThrowsAsync<ApiHttpException>(() => SendAsync(http));
                Assert.Equal(thrown, exception.Code);
                // Of the throwing statuses, only 400 and 500 are expected to carry the parsed
                // error model; the rest leave Model null.
                Assert.Equal(readsBody ? "VAL001" : null, exception.Model?.Messages.Single().Code);
            }
        }

        [Fact]
        public async Task ErrorWithAnEmptyBody_ThrowsApiReturnedEmpty()
        {
            // A 400 with an empty body throws InvalidApiResponseException with its own code, not
            // ApiHttpException.
            var exception = await Assert.ThrowsAsync<InvalidApiResponseException>(() => SendAsync(new FakeHttpService(Response(400, ""))));

            Assert.Equal(InvalidApiResponseCode.ApiReturnedEmpty, exception.Code);
        }

        [Theory]
        [InlineData(AuthenticationType.Bearer, true)]
        [InlineData(AuthenticationType.APIKey, false)]
        [InlineData(null, false)]
        public async Task Request_IsBuiltFromTheLinkTheModelAndTheConfig(AuthenticationType? authType, bool carriesTheSessionId)
        {
            // A 204 with an empty body means no resource is read back, so only the sent request
            // matters here.
            var http = new FakeHttpService(Response(204, ""));

            await SendAsync(http, authType);

            var request = http.Request;
            string Header(string name) => request.Headers.GetValues(name).Single();
            Assert.Equal(HttpMethod.Post, request.Method);
            Assert.Equal("https://api.example.test/v1/people", request.RequestUri.AbsoluteUri);
            Assert.Equal("application/json", request.Content.Headers.ContentType.MediaType);
            Assert.Equal("Lovelace", JsonDocument.Parse(await request.Content.ReadAsStringAsync()).RootElement.GetProperty("Surname").GetString());
            Assert.Equal(("pribeRel", "9.8.7"), (Header("X-AuditCallingAppName"), Header("X-AuditCallingAppVersion")));
            // Expected as exactly 32 lowercase hex digits.
            Assert.Matches("^[0-9a-f]{32}$", Header("X-AuditRequestId"));
            // With Bearer the session header carries the request's own session id; with APIKey or
            // no type it is a generated 32-hex-digit value, like the request id.
            Assert.Matches(carriesTheSessionId ? "^session-42$" : "^[0-9a-f]{32}$", Header("X-AuditSessionId"));
        }
    }
}
