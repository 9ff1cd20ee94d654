// Stand-in for the identity server's identity API (004 VariationComponent, UpdateEmailComponent,
// DeviceRegistrationComponent, EventComponent, OutboundEventComponent; shapes of 013 Identity/*, IdentityDevice/*,
// Event/*). The identity in the path must be the one of the request's token.
//   GET    /api/v1/identities/{id}/variations                         Credential/Bearer -> the variations offered: the
//                                                                     email variation link (capability UpdateEmail)
//   POST   /api/v1/identities/{id}/variations/email                   Bearer -> 201, Next = the variation
//   POST   /api/v1/identities/{id}/variations/email/{vid}             Bearer, {emailAddress} -> 201 a task with Cancel,
//                                                                     Clone (resend) and Next (verify) links; the code is
//                                                                     printed; the address in use -> 422 "51008 (422)"
//   POST   /api/v1/identities/{id}/variations/email/{vid}/code        Bearer -> 201 the task; a new code is printed
//   POST   /api/v1/identities/{id}/variations/email/{vid}/verification  Bearer, {emailAddress, verificationCode} -> 200;
//                                                                     wrong -> 422 "31139 (422)", the third "31140 (422)"
//   DELETE /api/v1/identities/{id}/variations/email/{vid}             Bearer -> 200, Next = the variation again
//   POST   /api/v2/identities/{id}/devices                            Credential, the device -> 201, Location the device
//   PUT    /api/v2/identities/{id}/devices/{deviceId}                 Credential, the device -> 200, Location the device
//   GET    /api/v1/identities/{id}/devices/{deviceId}/eventqueue?action=visit   Bearer -> 204 no event, or 200 the next
//                                                                     event (reserved for a while) with its Remove link
//   DELETE /api/v1/identities/{id}/devices/{deviceId}/eventqueue/{eventId}      Bearer -> 200 the event, Handled
//   POST   /api/v1/identities/{id}/events                             Bearer, {correlationId, eventType, evidenceToken}
//                                                                     -> 201; the answer to a log-in request is printed
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace IdentityServer
{
    public static class IdentityEndpoints
    {
        public class EmailBody
        {
            public string EmailAddress { get; set; }

            public string VerificationCode { get; set; }
        }

        /// <summary>The device as the app registers it (013 IdentityDeviceRequestModel; the enums come as numbers).</summary>
        public class DeviceBody
        {
            public string ApplicationVersion { get; set; }

            public string Name { get; set; }

            public string NotificationProvider { get; set; }

            public string NotificationToken { get; set; }

            public bool IsPushNotificationEnabled { get; set; }

            public string PlatformVersion { get; set; }
        }

        public class EventBody
        {
            public string CorrelationId { get; set; }

            public string EventType { get; set; }

            public string EvidenceToken { get; set; }
        }

        private static readonly Regex EmailFormat = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        public static void MapIdentities(this IEndpointRouteBuilder app, ServerState state)
        {
            const string identity = "/api/v1/identities/{identityId}";
            const string variation = identity + "/variations/email/{variationId}";

            app.MapGet(identity + "/variations", (HttpContext context, string identityId) =>
            {
                var found = IdentityOf(context, state, identityId, out var refusal, TokenKind.Credential, TokenKind.Access);
                if (found == null)
                {
                    return refusal;
                }

                var links = state.Capabilities.Contains("UpdateEmail")
                    ? new[] { Api.Link("/api/v1/identities/" + found.Id + "/variations/email", "post", "Bearer", "Api") }
                    : new object[0];
                return Results.Json(new { messages = new object[0], links });
            });

            app.MapPost(identity + "/variations/email", (HttpContext context, string identityId) =>
            {
                var found = IdentityOf(context, state, identityId, out var refusal, TokenKind.Access);
                if (found == null)
                {
                    return refusal;
                }

                if (!state.Capabilities.Contains("UpdateEmail"))
                {
                    return Api.Error(StatusCodes.Status422UnprocessableEntity, null,
                        Api.Message("51001 (422)", "Email can't be changed", "Changing your email address is not available."));
                }

                var started = state.StartEmailVariation(found);
                return Api.Json(context, new { messages = new object[0], links = new[] { SubmitLink(started) } },
                    StatusCodes.Status201Created, started.Path);
            });

            app.MapPost(variation, async (HttpContext context, string identityId, string variationId) =>
            {
                var open = VariationOf(context, state, identityId, variationId, out var refusal);
                if (open == null)
                {
                    return refusal;
                }

                var body = await Api.ReadBody<EmailBody>(context);
                var email = body?.EmailAddress?.Trim();
                if (email == null || !EmailFormat.IsMatch(email))
                {
                    return Api.Error(StatusCodes.Status422UnprocessableEntity, new[] { SubmitLink(open) },
                        Api.Message("31101 (422)", "Invalid email address", "Enter an email address like name@example.com."));
                }

                var owner = state.FindIdentity(identityId);
                if (string.Equals(email, owner.Email, StringComparison.OrdinalIgnoreCase) || state.EmailTakenByOther(owner, email))
                {
                    return Api.Error(StatusCodes.Status422UnprocessableEntity, new[] { SubmitLink(open) },
                        Api.Message("51008 (422)", "Email address in use", "This email address is already used with pribeRel. Enter another one."));
                }

                state.SubmitNewEmail(open, email);
                return Api.Json(context, VariationTask(open), StatusCodes.Status201Created);
            });

            app.MapPost(variation + "/code", (HttpContext context, string identityId, string variationId) =>
            {
                var open = VariationOf(context, state, identityId, variationId, out var refusal);
                if (open == null)
                {
                    return refusal;
                }

                if (!state.ResendVariationCode(open))
                {
                    return Api.Error(StatusCodes.Status422UnprocessableEntity, new[] { SubmitLink(open) },
                        Api.Message("52004 (422)", "No code to send", "Enter your new email address again."));
                }

                return Api.Json(context, VariationTask(open), StatusCodes.Status201Created);
            });

            app.MapPost(variation + "/verification", async (HttpContext context, string identityId, string variationId) =>
            {
                var open = VariationOf(context, state, identityId, variationId, out var refusal);
                if (open == null)
                {
                    return refusal;
                }

                var body = await Api.ReadBody<EmailBody>(context);
                switch (state.VerifyNewEmail(open, body?.VerificationCode))
                {
                    case EmailVerificationOutcome.Verified:
                        return Results.Json(new { messages = new object[0], links = new object[0] });
                    case EmailVerificationOutcome.WrongCode:
                        return Api.Error(StatusCodes.Status422UnprocessableEntity, null,
                            Api.Message("31139 (422)", "Incorrect code", "The code you entered is incorrect. Check the code in your email and try again."));
                    case EmailVerificationOutcome.TooManyAttempts:
                        return Api.Error(StatusCodes.Status422UnprocessableEntity, new[] { SubmitLink(open) },
                            Api.Message("31140 (422)", "Too many attempts", "You have entered too many incorrect codes. Enter your new email address to get a new code."));
                    default:
                        return Api.Error(StatusCodes.Status422UnprocessableEntity, new[] { SubmitLink(open) },
                            Api.Message("52004 (422)", "No code sent", "Enter your new email address again."));
                }
            });

            app.MapDelete(variation, (HttpContext context, string identityId, string variationId) =>
            {
                var open = VariationOf(context, state, identityId, variationId, out var refusal);
                if (open == null)
                {
                    return refusal;
                }

                state.CancelNewEmail(open);
                return Results.Json(new { messages = new object[0], links = new[] { SubmitLink(open) } });
            });

            app.MapPost("/api/v2/identities/{identityId}/devices", async (HttpContext context, string identityId) =>
            {
                var found = IdentityOf(context, state, identityId, out var refusal, TokenKind.Credential);
                if (found == null)
                {
                    return refusal;
                }

                var device = state.RegisterDevice(found.Id, CredentialIdOf(Api.Token(context)));
                Describe(device, await Api.ReadBody<DeviceBody>(context));
                state.Output.WriteLine($"device {device.Id} ({device.Name}) registered for identity {found.Id}");
                context.Response.Headers.Location = device.Path;
                return Results.StatusCode(StatusCodes.Status201Created);
            });

            app.MapPut("/api/v2/identities/{identityId}/devices/{deviceId}", async (HttpContext context, string identityId, string deviceId) =>
            {
                var found = IdentityOf(context, state, identityId, out var refusal, TokenKind.Credential);
                if (found == null)
                {
                    return refusal;
                }

                var device = state.FindDevice(found.Id, deviceId);
                if (device == null)
                {
                    return Results.NotFound();
                }

                device.CredentialId = CredentialIdOf(Api.Token(context)) ?? device.CredentialId;
                Describe(device, await Api.ReadBody<DeviceBody>(context));
                state.Output.WriteLine($"device {device.Id} of identity {found.Id} updated: push token {device.NotificationToken}");
                context.Response.Headers.Location = device.Path;
                return Results.Ok();
            });

            app.MapGet(identity + "/devices/{deviceId}/eventqueue", (HttpContext context, string identityId, string deviceId) =>
            {
                var found = IdentityOf(context, state, identityId, out var refusal, TokenKind.Access);
                if (found == null)
                {
                    return refusal;
                }

                var device = state.FindDevice(found.Id, deviceId);
                if (device == null)
                {
                    return Results.NotFound();
                }

                var next = state.VisitQueue(device);
                return next == null ? Results.NoContent() : Results.Json(EventBodyOf(next));
            });

            app.MapDelete(identity + "/devices/{deviceId}/eventqueue/{eventId}", (HttpContext context, string identityId, string deviceId, ulong eventId) =>
            {
                var found = IdentityOf(context, state, identityId, out var refusal, TokenKind.Access);
                if (found == null)
                {
                    return refusal;
                }

                var device = state.FindDevice(found.Id, deviceId);
                var removed = device == null ? null : state.RemoveEvent(device, eventId);
                return removed == null ? Results.NotFound() : Results.Json(EventBodyOf(removed));
            });

            app.MapPost(identity + "/events", async (HttpContext context, string identityId) =>
            {
                var found = IdentityOf(context, state, identityId, out var refusal, TokenKind.Access);
                if (found == null)
                {
                    return refusal;
                }

                var body = await Api.ReadBody<EventBody>(context);
                if (body?.EventType == "AuthenticationAccepted" || body?.EventType == "AuthenticationRejected")
                {
                    if (!state.RecordAnswer(found.Id, body.CorrelationId, body.EventType))
                    {
                        return Api.Error(StatusCodes.Status422UnprocessableEntity, null,
                            Api.Message("60001 (422)", "Request not found", "The log-in request was not found, is answered already or has expired."));
                    }
                }
                else
                {
                    state.Output.WriteLine($"identity {found.Id} sent the event {body?.EventType} ({body?.CorrelationId})");
                }

                return Results.Json(new { messages = new object[0], links = new object[0] }, statusCode: StatusCodes.Status201Created);
            });
        }

        /// <summary>The identity of the path when the request's token (of those kinds) is its own; null otherwise, with the answer.</summary>
        private static Identity IdentityOf(HttpContext context, ServerState state, string identityId, out IResult refusal, params TokenKind[] kinds)
        {
            var tokenIdentity = Api.IdentityOf(context, state, kinds);
            var found = state.FindIdentity(identityId);
            refusal = tokenIdentity == null || tokenIdentity != identityId ? Results.Unauthorized() : found == null ? Results.NotFound() : null;
            return refusal == null ? found : null;
        }

        private static EmailVariation VariationOf(HttpContext context, ServerState state, string identityId, string variationId, out IResult refusal)
        {
            var found = IdentityOf(context, state, identityId, out refusal, TokenKind.Access);
            if (found == null)
            {
                return null;
            }

            var open = state.FindEmailVariation(found.Id, variationId);
            if (open == null)
            {
                refusal = Results.NotFound();
                return null;
            }

            if (open.Status != "Open")
            {
                refusal = Api.Error(StatusCodes.Status422UnprocessableEntity, null,
                    Api.Message("52001 (422)", "Email change finished", "This change of email address is finished."));
                return null;
            }

            return open;
        }

        private static object SubmitLink(EmailVariation variation)
        {
            return Api.Link(variation.Path, "post", "Bearer", "Next");
        }

        /// <summary>The variation waiting for the code of its new address (013 UpdateEmailResponseModel).</summary>
        private static object VariationTask(EmailVariation variation)
        {
            return Api.Task(variation.Id, "Pending", new[]
            {
                Api.Link(variation.Path, "delete", "Bearer", "Cancel"),
                Api.Link(variation.Path + "/code", "post", "Bearer", "Clone"),
                Api.Link(variation.Path + "/verification", "post", "Bearer", "Next")
            });
        }

        private static void Describe(Device device, DeviceBody body)
        {
            if (body == null)
            {
                return;
            }

            device.Name = body.Name;
            device.ApplicationVersion = body.ApplicationVersion;
            device.NotificationToken = body.NotificationToken;
            device.PushEnabled = body.IsPushNotificationEnabled;
        }

        /// <summary>The credential id of a credential token (already checked), or null.</summary>
        private static string CredentialIdOf(string token)
        {
            try
            {
                return new JwtSecurityTokenHandler().ReadJwtToken(token).Claims.FirstOrDefault(c => c.Type == ServerState.CredentialIdClaim)?.Value;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static object EventBodyOf(DeviceEvent deviceEvent)
        {
            return new
            {
                eventId = deviceEvent.EventId,
                correlationId = deviceEvent.CorrelationId,
                status = deviceEvent.Status,
                createdDate = deviceEvent.CreatedDate,
                finalisedDate = deviceEvent.FinalisedDate,
                expiryDate = deviceEvent.ExpiryDate,
                additionalData = new
                {
                    referenceCode = deviceEvent.ReferenceCode,
                    validateReferenceCode = deviceEvent.ValidateReferenceCode,
                    serviceName = deviceEvent.ServiceName
                },
                eventType = deviceEvent.EventType,
                links = deviceEvent.Links.Select(l => Api.Link(l.Location, l.Method, l.AuthType, l.TargetType)).ToList()
            };
        }
    }
}
