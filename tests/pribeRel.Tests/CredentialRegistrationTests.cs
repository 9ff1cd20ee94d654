/*
 * Registers a credential end to end against AppContainer's Server, which has two routes. The POST
 * of the certificate request answers 202 with a task link and issues a certificate from the
 * PKCS#10 in its body; the task poll then returns the credential token together with that
 * certificate. The test checks the bearer header on the first request, the stored credential id,
 * qualifier and qualifier-keyed credential, that the credential's certificate holds its private
 * key, and which tokens remain stored.
 */
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Net;
using System.Security.Claims;
using Newtonsoft.Json.Linq;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Session;
using pribeRel.Services.Date;
using pribeRel.Services.Storage.Contract;
using Xunit;

namespace pribeRel.Tests
{
    [Collection("server time")]
    public class CredentialRegistrationTests
    {
        [Fact]
        public void RegisterCredential_StoresTheCertificateIssuedForItsRequestUnderTheQualifier()
        {
            // Resets the shared server clock to now; other tests in the same collection move it,
            // CacheTests for one setting it an hour ahead.
            ServerDateTime.Synchronise(DateTime.UtcNow);
            var container = AppContainer.Create(withServer: true);
            var server = (AppContainer.Server)container.Resolve<pribeRel.Services.Http.Contract.IHttpService>();
            var credentialToken = new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken("test", claims: new[]
            {
                new Claim("sub", "identity-5"), new Claim("urn:priberel.gov.au:credentialId", "cred-9")
            }));
            // Written by the first route and read by the second, so the poll only returns a
            // certificate if the POST was answered first.
            string issued = null;
            // Also issues the certificate as a side effect while the 202 reply is built, using the
            // P10 field of the posted JSON.
            server.Routes.Add((request, body) => request.Method.Method == "POST" && request.RequestUri.AbsolutePath == "/api/v1/credentials/x509s"
                ? AppContainer.Server.Json(HttpStatusCode.Accepted,
                    "{\"Status\":\"Running\",\"Eta\":0,\"Links\":[{\"Location\":\"/api/v1/tasks/c1\",\"Method\":\"get\",\"AuthType\":\"Certificate\",\"TargetType\":\"Check\"}]}",
                    "/api/v1/tasks/c1")
                    .Also(() => issued = CryptoTests.Issue((string)JObject.Parse(body)["P10"]))
                : null);
            server.Routes.Add((request, body) => request.RequestUri.AbsolutePath == "/api/v1/tasks/c1"
                ? AppContainer.Server.Json(HttpStatusCode.OK, new JObject { ["CredentialToken"] = credentialToken, ["P7"] = issued }.ToString(), "/api/v1/credentials/x509s/cred-9")
                : null);

            // The assurance token is expected in the first request's Bearer header and is no
            // longer stored once registration succeeds.
            Assert.True(container.Resolve<ILocalCredentialComponent>().RegisterCredentialAsync("assurance-token").Result);

            Assert.Equal("Bearer assurance-token", server.Requests[0].Headers.Authorization.ToString());
            var storage = container.Resolve<ISecureStorage>();
            Assert.Equal("cred-9", storage.GetValue(StorageKey.CredentialId.ToString()));
            var qualifier = storage.GetValue(StorageKey.CredentialQualifier.ToString());
            Assert.True(storage.HasKey($"{StorageKey.CREDENTIAL}{qualifier}"));
            var credential = (KeystoreCredential)container.Resolve<ICryptoComponent>().GetCredential();
            Assert.True(credential.Certificate.HasPrivateKey);
            var tokens = container.Resolve<ITokenStorageComponent>();
            Assert.Equal(credentialToken, tokens.Get(BusinessTokenType.CredentialToken));
            Assert.Null(tokens.Get(BusinessTokenType.AssuranceToken));
        }
    }

    internal static class Sequence
    {
        /// <summary>
        /// Runs the action for its side effect and returns the value unchanged, so a single route
        /// expression can both reply and record.
        /// </summary>
        public static T Also<T>(this T value, Action action)
        {
            action();
            return value;
        }
    }
}
