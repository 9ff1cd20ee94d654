/*
 * Checks the mock environment that AppContainer.CreateMock builds from a named test case. SendCode
 * posts a verification code to the mock HTTP service and reads back the status and the first
 * message code, so the first test can compare answers under the "default" scenario and then under
 * "email_code_locked". The second test checks that the "registered" test case leaves crypto and
 * storage agreeing on one registered local credential. The class is in the "server time"
 * collection, so it runs one after another with the other tests in that collection.
 */
using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Session;
using pribeRel.Services.Date;
using pribeRel.Services.Http.Contract;
using pribeRel.Services.Http.Mock;
using pribeRel.Services.Storage.Contract;
using Xunit;

namespace pribeRel.Tests
{
    [Collection("server time")]
    public class MockEnvironmentTests
    {
        private const string Process = "https://efix.identity.example/api/v1/poi/d67cf53ba4c54742a6121f3561954438";

        /// <summary>
        /// The code is put into the JSON text unescaped, so callers pass plain digits.
        /// </summary>
        private static (int status, string code) SendCode(IHttpService http, string code)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, Process + "/emailVerification")
            {
                Content = new StringContent("{\"VerificationCode\":\"" + code + "\"}", Encoding.UTF8, "application/json")
            };
            // Blocks on the task with .Result, because the test body is synchronous.
            var response = http.SendAsync(request).Result;
            var body = response.Content.ReadAsStringAsync().Result;
            // SelectToken gives null when the body has no Messages array, so a reply without
            // messages yields a null code; the 200 case below checks only the status.
            return ((int)response.StatusCode, (string)JObject.Parse(body).SelectToken("Messages[0].Code"));
        }

        [Fact]
        public void MockProcessor_PicksTheScenarioByCriteriaAndHitCount_FallingBackToDefault()
        {
            var container = AppContainer.CreateMock("default");
            var http = (MockHttpService)container.Resolve<IHttpService>();

            // Under "default", a wrong code gets 422 with message "31139 (422)" and "123456" is
            // accepted.
            Assert.Equal((422, "31139 (422)"), SendCode(http, "111111"));
            Assert.Equal(200, SendCode(http, "123456").status);

            // After switching scenario, the same wrong code answers "31139 (422)" twice and "31140
            // (422)" on the third call, so the answer depends on how often the call was made.
            http.Setup("email_code_locked");
            Assert.Equal(new[] { "31139 (422)", "31139 (422)", "31140 (422)" },
                Enumerable.Range(0, 3).Select(_ => SendCode(http, "111111").code));
            // The scenario holds no rule for the version endpoint, yet the call succeeds with a
            // non-empty JSON object, which shows the fallback to the default answers.
            var version = http.SendAsync(new HttpRequestMessage(HttpMethod.Get, "https://efix.identity.example/api/v1/version")).Result;
            Assert.True(version.IsSuccessStatusCode);
            Assert.NotEmpty(JObject.Parse(version.Content.ReadAsStringAsync().Result).Properties());
        }

        [Fact]
        public void SetupForMock_WithTheRegisteredTestCase_LeavesARegisteredLocalCredential()
        {
            var container = AppContainer.CreateMock("registered");

            // Checks the container's registrations before any component is resolved from it.
            AppContainer.Inner(container).Verify();
            Assert.True(container.Resolve<ILocalCredentialComponent>().IsRegistered());
            var credential = (KeystoreCredential)container.Resolve<ICryptoComponent>().GetCredential();
            Assert.True(credential.Certificate.HasPrivateKey);
            // The credential id in secure storage must be the same id the crypto component's
            // credential carries.
            Assert.Equal(container.Resolve<ISecureStorage>().GetValue(StorageKey.CredentialId.ToString()), credential.CredentialId);
        }
    }
}
