// Stand-in for the identity server's API conventions, shared by its endpoints: the shapes of links and messages (013
// Link, AppMessage), error bodies {messages, links}, the links of a proof-of-identity process (what the app's rules engine
// picks the next screen from, see 004 LinkTemplates), request bodies read leniently, and the tokens a request carries
// ("Authorization: Bearer", checked against those the server issued).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace IdentityServer
{
    /// <summary>The tokens the server issues, which a request may carry.</summary>
    public enum TokenKind
    {
        /// <summary>The assurance token of an email verification (Certificate links).</summary>
        Assurance,
        /// <summary>The credential token of an issued credential (Credential, AccountAssured links).</summary>
        Credential,
        /// <summary>The OpenID access token (Bearer, Nonrepudiable links).</summary>
        Access,
        /// <summary>An assertion the device signs with its credential (Repudiable links).</summary>
        Assertion
    }

    public static class Api
    {
        private static readonly JsonSerializerOptions ReadOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };

        public static object Link(string location, string method, string authType, string targetType)
        {
            return new { location, method, authType, targetType };
        }

        public static object Message(string code, string title, string description, string type = "Error")
        {
            return new { code, type, title, description };
        }

        /// <summary>A JSON body with its status and, when given, its (relative) Location.</summary>
        public static IResult Json(HttpContext context, object body, int status = StatusCodes.Status200OK, string location = null)
        {
            if (location != null)
            {
                context.Response.Headers.Location = location;
            }

            return Results.Json(body, statusCode: status);
        }

        /// <summary>An error: its messages and the links the app may go on with.</summary>
        public static IResult Error(int status, IEnumerable<object> links, params object[] messages)
        {
            return Results.Json(new { messages, links = links ?? Enumerable.Empty<object>() }, statusCode: status);
        }

        /// <summary>The request's JSON body as T (property names in any case), or null when it has none or can't be read.</summary>
        public static async Task<T> ReadBody<T>(HttpContext context) where T : class
        {
            try
            {
                return await JsonSerializer.DeserializeAsync<T>(context.Request.Body, ReadOptions);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>The token of the request's "Authorization: Bearer" header, or null.</summary>
        public static string Token(HttpContext context)
        {
            var header = context.Request.Headers.Authorization.ToString();
            return header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header.Substring("Bearer ".Length).Trim() : null;
        }

        /// <summary>The identity id of the request's token when it is one of those kinds the server issued; null otherwise.</summary>
        public static string IdentityOf(HttpContext context, ServerState state, params TokenKind[] kinds)
        {
            var token = Token(context);
            if (token == null)
            {
                return null;
            }

            // an assertion is used up when it is checked, so it is tried last
            foreach (var kind in kinds.OrderBy(k => k == TokenKind.Assertion ? 1 : 0))
            {
                var identityId = kind switch
                {
                    TokenKind.Assurance => state.IdentityIdForAssuranceToken(token),
                    TokenKind.Credential => state.IdentityIdForCredentialToken(token),
                    TokenKind.Access => state.IdentityIdForAccessToken(token),
                    _ => state.IdentityIdForAssertion(token)
                };
                if (identityId != null)
                {
                    return identityId;
                }
            }

            return null;
        }

        /// <summary>A task of the process (013 BaseTaskResponseModel) and its links.</summary>
        public static object Task(string id, string status, IEnumerable<object> links, int eta = 0, IEnumerable<object> messages = null)
        {
            return new { id, status, reason = (string)null, eta, messages = messages ?? Enumerable.Empty<object>(), links };
        }

        /// <summary>
        /// The process as the app reads it (013 GetPoiResponseModel and the PoiResponseModels of each step), with more
        /// fields of a step when given.
        /// </summary>
        public static Dictionary<string, object> ProcessBody(ServerState state, Process process, object messages = null)
        {
            return new Dictionary<string, object>
            {
                ["messages"] = messages ?? Enumerable.Empty<object>(),
                ["processId"] = process.Id,
                ["status"] = state.Status(process),
                ["acceptedTermsAndConditionsVersion"] = process.AcceptedTermsVersion,
                ["strength"] = state.Strength(process),
                ["links"] = ProcessLinks(state, process)
            };
        }

        /// <summary>
        /// The links to the process itself: target Poi (what the app refreshes the process from) and, once the identity
        /// has its personal details (the app is logged in by then), PDN: after each step with a PDN link the app reads the
        /// process again for its strength (004 POIEntityRepository.UpdateProcessAsync, which needs a logged-in session).
        /// </summary>
        public static List<object> SelfLinks(Process process)
        {
            var links = new List<object> { Link(process.Path, "get", "Anonymous", "Poi") };
            if (process.Stage == ProcessStage.Documents)
            {
                links.Add(Link(process.Path, "get", "Anonymous", "PDN"));
            }

            return links;
        }

        /// <summary>
        /// The links of the process where it stands, which the app's rules engine picks the next screen from: the process
        /// itself, then its next steps (target Api, with an authentication): the email address; the code (with the
        /// resend and change-address links); the personal details; then the variations of the identity, each document the
        /// process takes, the facial verification and the name linking processes under way.
        /// </summary>
        public static List<object> ProcessLinks(ServerState state, Process process)
        {
            var links = SelfLinks(process);
            switch (process.Stage)
            {
                case ProcessStage.Email:
                    links.Add(Link(process.Path + "/email", "post", "Anonymous", "Api"));
                    break;
                case ProcessStage.EmailVerification:
                    links.Add(Link(process.Path + "/emailVerification", "post", "Anonymous", "Api"));
                    links.Add(Link("/api/v2/poi/" + process.Id + "/emailVerification", "post", "Anonymous", "Clone"));
                    links.Add(Link(process.Path + "/emailVerification", "delete", "Anonymous", "Cancel"));
                    break;
                case ProcessStage.PersonalDetails:
                    links.Add(Link(process.Path + "/personalDetails", "post", "Credential", "Api"));
                    break;
                default:
                    links.Add(Link("/api/v1/identities/" + process.IdentityId + "/variations", "get", "Credential", "Identities"));
                    foreach (var kind in state.OfferedDocumentKinds(process))
                    {
                        links.Add(Link(process.Path + "/documents/" + kind.Collection, "post", "Bearer", "Api"));
                    }

                    if (state.OffersFacialVerification(process))
                    {
                        links.Add(Link(process.Path + "/facialVerification", "post", "Bearer", "Api"));
                    }

                    foreach (var linking in state.PendingLinkingProcesses(process))
                    {
                        links.Add(Link(linking.Path, "get", "Bearer", "Api"));
                    }

                    break;
            }

            return links;
        }
    }
}
