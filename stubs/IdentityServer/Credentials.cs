// Stand-in for the identity server's credential API (/api/v1/credentials/x509s), which the app calls from 004
// CredentialComponent / LocalCredentialComponent:
//   POST   /api/v1/credentials/x509s                          Certificate (the assurance token of the email verification), {p10}
//                                                              -> 202, a task whose Check link is the task below
//   GET    /api/v1/credentials/x509s/tasks/{taskId}            Certificate -> 200 {credentialToken, p7}, Location = the credential
//   GET    /api/v1/credentials/x509s/{credentialId}/issueStatement   Credential -> 200 {credentialToken, p7, links}
//   POST   /api/v1/credentials/x509s/{credentialId}/renewals  Credential, {p10, correlationId} -> 202; a CredentialBoundToDevice event follows
//   DELETE /api/v1/credentials/x509s/{credentialId}            Credential -> 204, the credential revoked
// P7 is the issued certificate, base64 DER (005 CertificateFactory.CreatePfxFile reads it with X509CertificateParser).
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace IdentityServer
{
    public static class Credentials
    {
        /// <summary>The body of the credential request (013 Credential.CredentialRequestModel).</summary>
        public class CredentialRequest
        {
            public string P10 { get; set; }
        }

        /// <summary>The body of the renewal request (013 CredentialRenewalRequestModel).</summary>
        public class RenewalRequest
        {
            public string P10 { get; set; }

            public string CorrelationId { get; set; }
        }

        public static void MapCredentials(this IEndpointRouteBuilder app, ServerState state)
        {
            var path = ServerState.CredentialsPath;

            app.MapPost(path, async (HttpContext context) =>
            {
                var identityId = state.IdentityIdForAssuranceToken(Api.Token(context));
                if (identityId == null)
                {
                    return Results.Unauthorized();
                }

                var body = await Api.ReadBody<CredentialRequest>(context);
                var request = CertificateAuthority.ReadRequest(body?.P10);
                if (request == null)
                {
                    return BadRequest("CRD000001", "Invalid certificate request", "The certificate request can't be read or its signature is wrong.");
                }

                var credential = state.IssueCredential(identityId, request);
                var task = state.AddCredentialTask(identityId, credential.Id);
                var checkUrl = path + "/tasks/" + task.Id;
                context.Response.Headers.Location = checkUrl;
                return Results.Json(new
                {
                    id = task.Id,
                    status = "Running",
                    reason = (string)null,
                    eta = 1,
                    messages = new object[0],
                    links = new[] { Api.Link(checkUrl, "get", "Certificate", "Check") }
                }, statusCode: StatusCodes.Status202Accepted);
            });

            app.MapGet(path + "/tasks/{taskId}", (HttpContext context, string taskId) =>
            {
                var identityId = state.IdentityIdForAssuranceToken(Api.Token(context));
                if (identityId == null)
                {
                    return Results.Unauthorized();
                }

                var task = state.FindCredentialTask(taskId);
                if (task == null || task.IdentityId != identityId)
                {
                    return Results.NotFound();
                }

                var credential = state.FindCredential(task.CredentialId);
                context.Response.Headers.Location = path + "/" + credential.Id;
                return Results.Json(new { credentialToken = credential.Token, p7 = credential.P7 });
            });

            app.MapGet(path + "/{credentialId}/issueStatement", (HttpContext context, string credentialId) =>
            {
                var identityId = state.IdentityIdForCredentialToken(Api.Token(context));
                if (identityId == null)
                {
                    return Results.Unauthorized();
                }

                var credential = state.FindCredential(credentialId);
                if (credential == null || credential.Revoked || credential.IdentityId != identityId)
                {
                    return Results.NotFound();
                }

                var links = new List<object> { Api.Link(path + "/" + credential.Id + "/renewals", "post", "Credential", "Next") };
                var replaced = state.FindCredential(credential.ReplacesId);
                if (replaced != null && !replaced.Revoked)
                {
                    links.Add(Api.Link(path + "/" + replaced.Id, "delete", "Credential", "OldCredential"));
                }

                return Results.Json(new { credentialToken = credential.Token, p7 = credential.P7, links });
            });

            app.MapPost(path + "/{credentialId}/renewals", async (HttpContext context, string credentialId) =>
            {
                var body = await Api.ReadBody<RenewalRequest>(context);
                var identityId = state.IdentityIdForCredentialToken(Api.Token(context));
                if (identityId == null)
                {
                    return Results.Unauthorized();
                }

                var credential = state.FindCredential(credentialId);
                if (credential == null || credential.Revoked || credential.IdentityId != identityId)
                {
                    return Results.NotFound();
                }

                if (state.RenewalRequestedFor(body?.CorrelationId) != credentialId)
                {
                    return BadRequest("CRD000002", "No renewal asked for", "The server did not ask for this credential to be renewed with that correlation id.");
                }

                var renewed = state.RenewedCredential(body.CorrelationId);
                if (renewed == null)
                {
                    var request = CertificateAuthority.ReadRequest(body.P10);
                    if (request == null)
                    {
                        return BadRequest("CRD000001", "Invalid certificate request", "The certificate request can't be read or its signature is wrong.");
                    }

                    renewed = state.IssueCredential(identityId, request, credentialId, body.CorrelationId);
                    state.QueueDeviceEvent(identityId, credentialId, "CredentialBoundToDevice", body.CorrelationId, new[]
                    {
                        new EventLink(path + "/" + renewed.Id + "/issueStatement", "get", "Credential", "NewCredentialIssueStatement")
                    });
                }

                context.Response.Headers.Location = path + "/" + renewed.Id;
                return Results.StatusCode(StatusCodes.Status202Accepted);
            });

            app.MapDelete(path + "/{credentialId}", (HttpContext context, string credentialId) =>
            {
                var identityId = state.IdentityIdForCredentialToken(Api.Token(context));
                if (identityId == null)
                {
                    return Results.Unauthorized();
                }

                var credential = state.FindCredential(credentialId);
                if (credential == null || credential.IdentityId != identityId)
                {
                    return Results.NotFound();
                }

                state.RevokeCredential(credentialId);
                return Results.NoContent();
            });
        }

        private static IResult BadRequest(string code, string title, string description)
        {
            return Api.Error(StatusCodes.Status400BadRequest, null, Api.Message(code, title, description));
        }
    }
}
