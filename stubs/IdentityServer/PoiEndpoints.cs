// Stand-in for the identity server's proof-of-identity API up to the personal details (004 PoiComponent, EmailComponent,
// EmailVerificationComponent, DocumentComponent.CreatePersonalDetailsAsync; shapes of 013 Poi/*). Each answer carries
// the process's links (Api.ProcessLinks), from which the app picks its next screen; answers with a process in them have a
// relative Location (the app compares it with the process link).
//   POST   /api/v1/poi                            {acceptedVersion} -> 201 the process, its next link: the email
//   GET    /api/v1/poi/{id}                       the process and its strength (a token, when sent, must be the identity's)
//   POST   /api/v1/poi/{id}/email                 Anonymous, {emailAddress} -> 201 a task; the code is printed
//   POST   /api/v1/poi/{id}/emailVerification     Anonymous, {emailAddress, verificationCode} -> 200 verified: the
//                                                 poiAssuranceToken and the personal details link; a wrong code -> 422
//                                                 "31139 (422)" and the same links; the third -> 422 "31140 (422)" and the
//                                                 email link again
//   POST   /api/v2/poi/{id}/emailVerification     Anonymous (the Clone link) -> 201 a task; a new code is printed
//   DELETE /api/v1/poi/{id}/emailVerification     Anonymous (the Cancel link) -> 200 the process, back to its email link
//   POST   /api/v1/poi/{id}/personalDetails       Credential, {firstName, lastName, dateOfBirth} -> 201 the details and
//                                                 the process's document links
// The documents, their tasks, the linking processes and the facial verification: DocumentEndpoints.cs.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace IdentityServer
{
    public static class PoiEndpoints
    {
        public class StartBody
        {
            public string AcceptedVersion { get; set; }
        }

        public class EmailBody
        {
            public string EmailAddress { get; set; }

            public string VerificationCode { get; set; }
        }

        public class PersonalDetailsBody
        {
            public string FirstName { get; set; }

            public string LastName { get; set; }

            public DateBody DateOfBirth { get; set; }
        }

        private static readonly Regex EmailFormat = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        private static readonly Regex NameFormat = new Regex(@"^[\p{L}][\p{L} '\-.]*$");

        public static void MapPoi(this IEndpointRouteBuilder app, ServerState state)
        {
            app.MapPost("/api/v1/poi", async (HttpContext context) =>
            {
                var body = await Api.ReadBody<StartBody>(context);
                var process = state.StartProcess(body?.AcceptedVersion);
                if (process == null)
                {
                    return Api.Error(StatusCodes.Status422UnprocessableEntity, null,
                        Api.Message("10001 (422)", "Terms of use", $"Accept version {state.TermsVersion} of the terms of use to go on."));
                }

                return Api.Json(context, Api.ProcessBody(state, process), StatusCodes.Status201Created, process.Path);
            });

            app.MapGet("/api/v1/poi/{processId}", (HttpContext context, string processId) =>
            {
                var process = state.FindProcess(processId);
                if (process == null)
                {
                    return Results.NotFound();
                }

                // anyone may read it (its links ask for no token); a token sent must be one of the identity's
                if (Api.Token(context) != null)
                {
                    var identityId = Api.IdentityOf(context, state, TokenKind.Credential, TokenKind.Access, TokenKind.Assurance, TokenKind.Assertion);
                    if (identityId == null || identityId != process.IdentityId)
                    {
                        return Results.Unauthorized();
                    }
                }

                return Api.Json(context, Api.ProcessBody(state, process), location: process.Path);
            });

            app.MapPost("/api/v1/poi/{processId}/email", async (HttpContext context, string processId) =>
            {
                var process = state.FindProcess(processId);
                if (process == null)
                {
                    return Results.NotFound();
                }

                var body = await Api.ReadBody<EmailBody>(context);
                if (body?.EmailAddress == null || !EmailFormat.IsMatch(body.EmailAddress.Trim()))
                {
                    return Api.Error(StatusCodes.Status422UnprocessableEntity, Api.ProcessLinks(state, process),
                        Api.Message("31101 (422)", "Invalid email address", "Enter an email address like name@example.com."));
                }

                if (!state.SubmitEmail(process, body.EmailAddress))
                {
                    return NotAtThisStep(state, process);
                }

                return Api.Json(context, Api.Task(ServerState.NewId(), "Pending", Api.ProcessLinks(state, process)), StatusCodes.Status201Created);
            });

            app.MapPost("/api/v1/poi/{processId}/emailVerification", async (HttpContext context, string processId) =>
            {
                var process = state.FindProcess(processId);
                if (process == null)
                {
                    return Results.NotFound();
                }

                var body = await Api.ReadBody<EmailBody>(context);
                switch (state.VerifyEmail(process, body?.EmailAddress, body?.VerificationCode))
                {
                    case EmailVerificationOutcome.Verified:
                        var verified = Api.ProcessBody(state, process);
                        verified["verificationCodeResult"] = "Verified";
                        verified["poiAssuranceToken"] = process.AssuranceToken;
                        return Api.Json(context, verified, location: process.Path + "/emailVerification");
                    case EmailVerificationOutcome.WrongCode:
                        return Api.Error(StatusCodes.Status422UnprocessableEntity, Api.ProcessLinks(state, process),
                            Api.Message("31139 (422)", "Incorrect code", "The code you entered is incorrect. Check the code in your email and try again."));
                    case EmailVerificationOutcome.TooManyAttempts:
                        return Api.Error(StatusCodes.Status422UnprocessableEntity, Api.ProcessLinks(state, process),
                            Api.Message("31140 (422)", "Too many attempts", "You have entered too many incorrect codes. Enter your email address to get a new code."));
                    default:
                        return NotAtThisStep(state, process);
                }
            });

            app.MapPost("/api/v2/poi/{processId}/emailVerification", (HttpContext context, string processId) =>
            {
                var process = state.FindProcess(processId);
                if (process == null)
                {
                    return Results.NotFound();
                }

                if (!state.ResendCode(process))
                {
                    return NotAtThisStep(state, process);
                }

                return Api.Json(context, Api.Task(ServerState.NewId(), "Pending", Api.ProcessLinks(state, process)), StatusCodes.Status201Created);
            });

            app.MapDelete("/api/v1/poi/{processId}/emailVerification", (HttpContext context, string processId) =>
            {
                var process = state.FindProcess(processId);
                if (process == null)
                {
                    return Results.NotFound();
                }

                if (!state.CancelEmailVerification(process))
                {
                    return NotAtThisStep(state, process);
                }

                return Api.Json(context, Api.ProcessBody(state, process), location: process.Path);
            });

            app.MapPost("/api/v1/poi/{processId}/personalDetails", async (HttpContext context, string processId) =>
            {
                var process = state.FindProcess(processId);
                if (process == null)
                {
                    return Results.NotFound();
                }

                var identityId = Api.IdentityOf(context, state, TokenKind.Credential);
                if (identityId == null || identityId != process.IdentityId)
                {
                    return Results.Unauthorized();
                }

                var body = await Api.ReadBody<PersonalDetailsBody>(context);
                var problem = PersonalDetailsProblem(body);
                if (problem != null)
                {
                    return Api.Error(StatusCodes.Status422UnprocessableEntity, Api.ProcessLinks(state, process),
                        Api.Message("32001 (422)", "Check your details", problem));
                }

                if (!state.SubmitPersonalDetails(process, body.FirstName, body.LastName, body.DateOfBirth.ToDate().Value))
                {
                    return NotAtThisStep(state, process);
                }

                var identity = state.FindIdentity(identityId);
                var details = Api.ProcessBody(state, process);
                details["firstName"] = identity.FirstName;
                details["lastName"] = identity.LastName;
                details["dateOfBirth"] = DateBody.From(identity.DateOfBirth);
                return Api.Json(context, details, StatusCodes.Status201Created, process.Path + "/personalDetails");
            });

            app.MapDocuments(state);
        }

        /// <summary>What is wrong with the personal details, or null.</summary>
        private static string PersonalDetailsProblem(PersonalDetailsBody body)
        {
            if (body == null || string.IsNullOrWhiteSpace(body.FirstName) && string.IsNullOrWhiteSpace(body.LastName))
            {
                return "Enter your name.";
            }

            if (new[] { body.FirstName, body.LastName }.Any(name => !string.IsNullOrWhiteSpace(name) && !NameFormat.IsMatch(name.Trim())))
            {
                return "Names can only have letters, spaces, hyphens and apostrophes.";
            }

            if (string.IsNullOrWhiteSpace(body.LastName))
            {
                return "Enter your family name.";
            }

            var dateOfBirth = body.DateOfBirth?.ToDate();
            if (dateOfBirth == null || dateOfBirth > DateTime.UtcNow.Date || dateOfBirth < new DateTime(1900, 1, 1))
            {
                return "Enter your date of birth.";
            }

            return null;
        }

        /// <summary>A step the process is not at: an error with the process's own links, so that the app goes where it is.</summary>
        private static IResult NotAtThisStep(ServerState state, Process process)
        {
            return Api.Error(StatusCodes.Status422UnprocessableEntity, Api.ProcessLinks(state, process),
                Api.Message("30001 (422)", "Step not available", "Your registration is at another step."));
        }
    }
}
