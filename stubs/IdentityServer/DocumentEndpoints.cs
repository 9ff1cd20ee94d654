// Stand-in for the identity server's document API (004 DocumentComponent, AsynchronousEntityRepository,
// LinkingProcessComponent, LinkingDocumentComponent, FacialVerificationProcessComponent; shapes of 013 Poi/*, Linking/*,
// FacialVerification/*, Task/*). All with the OpenID access token (Bearer links), of the process's identity.
//   POST   /api/v1/poi/{id}/documents/{collection}     the document's details -> 202 a task (status Running, a Check link);
//                                                      collections: passportDocuments, driverLicenceDocuments,
//                                                      medicareDocuments, birthCertificateDocuments, visaDocuments,
//                                                      immigrationCardDocuments, citizenshipCertificateDocuments
//   GET    /api/v1/poi/{id}/tasks/{taskId}             the task: Running for the first poll(s), then its outcome:
//                                                      a document verified -> 200 the process (its new links), Location the
//                                                      document ({collection}/{documentId}); not verified -> the task,
//                                                      status Failed, with a message; a facial verification started ->
//                                                      {token, streamingURL, links: Next = its validation}; a face matched
//                                                      -> {links: Next = the process}; not matched -> Failed, "77002 (422)"
//                                                      ("45049 (422)" the last time)
//   POST   /api/v1/poi/{id}/facialVerification         {consentProvided} -> 202 a task
//   POST   /api/v1/poi/{id}/facialVerification/{fvId}  {validationToken} (the liveness token back from the device) -> 202 a task
//   GET    {document}/nameLinkingProcess/{lpId}        the linking process: the two names, links to the linking documents and
//                                                      (target TriggerDocument) to the document whose name is to be linked
//   DELETE {document}/nameLinkingProcess/{lpId}        cancels it -> 200, status Cancelled and the process's links
//   POST   {document}/nameLinkingProcess/{lpId}/marriageCertificateDocuments, .../changeOfNameCertificateDocuments
//                                                      -> 202 a task; a verified certificate verifies the document
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace IdentityServer
{
    public static class DocumentEndpoints
    {
        public class FacialVerificationBody
        {
            public bool ConsentProvided { get; set; }

            public string ValidationToken { get; set; }
        }

        private const string LinkingRoute = "/api/v1/poi/{processId}/documents/{triggerDocument}/{triggerDocumentId}/nameLinkingProcess/{linkingProcessId}";

        public static void MapDocuments(this IEndpointRouteBuilder app, ServerState state)
        {
            foreach (var kind in DocumentKind.All.Where(k => !k.LinksNames))
            {
                app.MapPost("/api/v1/poi/{processId}/documents/" + kind.Collection, async (HttpContext context, string processId) =>
                {
                    var process = ProcessOf(context, state, processId, out var refusal);
                    if (process == null)
                    {
                        return refusal;
                    }

                    if (!state.OfferedDocumentKinds(process).Contains(kind))
                    {
                        return NotOffered(process, "Document not needed", $"Your identity does not need a {kind.Title} now.");
                    }

                    var details = await Api.ReadBody<DocumentRequest>(context) ?? new DocumentRequest();
                    return Accepted(context, state, state.SubmitDocument(process, kind, details));
                });
            }

            foreach (var kind in DocumentKind.All.Where(k => k.LinksNames))
            {
                app.MapPost(LinkingRoute + "/" + kind.Collection, async (HttpContext context, string processId, string linkingProcessId) =>
                {
                    var process = ProcessOf(context, state, processId, out var refusal);
                    if (process == null)
                    {
                        return refusal;
                    }

                    var linking = state.FindLinkingProcess(linkingProcessId);
                    if (linking == null || linking.ProcessId != process.Id)
                    {
                        return Results.NotFound();
                    }

                    if (linking.Status != "Pending" || !state.Capabilities.Contains(kind.Capability))
                    {
                        return NotOffered(process, "Linking not needed", "This name linking is finished.");
                    }

                    var details = await Api.ReadBody<DocumentRequest>(context) ?? new DocumentRequest();
                    return Accepted(context, state, state.SubmitDocument(process, kind, details, linking));
                });
            }

            app.MapGet(LinkingRoute, (HttpContext context, string processId, string linkingProcessId) =>
            {
                var process = ProcessOf(context, state, processId, out var refusal);
                if (process == null)
                {
                    return refusal;
                }

                var linking = state.FindLinkingProcess(linkingProcessId);
                if (linking == null || linking.ProcessId != process.Id)
                {
                    return Results.NotFound();
                }

                var links = Api.SelfLinks(process);
                if (linking.Status == "Pending")
                {
                    links.Add(Api.Link(linking.Path, "get", "Bearer", "Api"));
                    links.Add(Api.Link(state.FindDocument(process, linking.TriggerDocumentId).Path, "get", "Bearer", "TriggerDocument"));
                    foreach (var kind in DocumentKind.All.Where(k => k.LinksNames && state.Capabilities.Contains(k.Capability)))
                    {
                        links.Add(Api.Link(linking.Path + "/" + kind.Collection, "post", "Bearer", "Api"));
                    }
                }
                else
                {
                    links = Api.ProcessLinks(state, process);
                }

                return Api.Json(context, LinkingBody(state, process, linking, links), location: linking.Path);
            });

            app.MapDelete(LinkingRoute, (HttpContext context, string processId, string linkingProcessId) =>
            {
                var process = ProcessOf(context, state, processId, out var refusal);
                if (process == null)
                {
                    return refusal;
                }

                var linking = state.FindLinkingProcess(linkingProcessId);
                if (linking == null || linking.ProcessId != process.Id)
                {
                    return Results.NotFound();
                }

                state.CancelLinking(linking);
                return Api.Json(context, LinkingBody(state, process, linking, Api.ProcessLinks(state, process)), location: linking.Path);
            });

            app.MapPost("/api/v1/poi/{processId}/facialVerification", async (HttpContext context, string processId) =>
            {
                var process = ProcessOf(context, state, processId, out var refusal);
                if (process == null)
                {
                    return refusal;
                }

                var body = await Api.ReadBody<FacialVerificationBody>(context);
                if (!state.OffersFacialVerification(process))
                {
                    return NotOffered(process, "Facial verification not available", "Your identity can't be verified with your face now.");
                }

                if (body == null || !body.ConsentProvided)
                {
                    return NotOffered(process, "Consent needed", "Give your consent to check your face against your passport photo.");
                }

                return Accepted(context, state, state.StartFacialVerification(process));
            });

            app.MapPost("/api/v1/poi/{processId}/facialVerification/{facialVerificationId}", async (HttpContext context, string processId, string facialVerificationId) =>
            {
                var process = ProcessOf(context, state, processId, out var refusal);
                if (process == null)
                {
                    return refusal;
                }

                var face = state.FindFacialVerification(facialVerificationId);
                if (face == null || face.ProcessId != process.Id)
                {
                    return Results.NotFound();
                }

                if (!state.OffersFacialVerification(process))
                {
                    return NotOffered(process, "Facial verification not available", "Your identity can't be verified with your face now.");
                }

                var body = await Api.ReadBody<FacialVerificationBody>(context);
                return Accepted(context, state, state.ValidateFacialVerification(process, face, body?.ValidationToken));
            });

            app.MapGet("/api/v1/poi/{processId}/tasks/{taskId}", (HttpContext context, string processId, string taskId) =>
            {
                var process = ProcessOf(context, state, processId, out var refusal);
                if (process == null)
                {
                    return refusal;
                }

                var task = state.FindTask(taskId);
                if (task == null || task.ProcessId != process.Id)
                {
                    return Results.NotFound();
                }

                if (!state.PollTask(task))
                {
                    return Results.Json(Api.Task(task.Id, "Running", CheckLinks(task), state.TaskEta));
                }

                return Outcome(context, state, process, task);
            });
        }

        /// <summary>The outcome of a finished task, as the app reads it (the final model, or the task when it failed).</summary>
        private static IResult Outcome(HttpContext context, ServerState state, Process process, PoiTask task)
        {
            switch (task.Kind)
            {
                case TaskKind.Document:
                    var document = state.FindDocument(process, task.DocumentId);
                    if (task.Passed == true)
                    {
                        return Api.Json(context, Api.ProcessBody(state, process), location: document.Path);
                    }

                    return Failed(state, process, task, Api.Message("40001 (422)", $"We couldn't verify your {document.Kind.Title}",
                        $"Check that the details you entered are those on your {document.Kind.Title} and that they match your personal details ({document.Outcome?.Reason})."));
                case TaskKind.FacialVerificationStart:
                    var started = state.FindFacialVerification(task.FacialVerificationId);
                    return Api.Json(context, new
                    {
                        token = started.Token,
                        streamingURL = "wss://" + context.Request.Host + started.Path + "/stream",
                        messages = new object[0],
                        links = new[] { Api.Link(started.Path, "post", "Bearer", "Next") }
                    }, location: started.Path);
                default:
                    var face = state.FindFacialVerification(task.FacialVerificationId);
                    if (task.Passed == true)
                    {
                        return Api.Json(context, new
                        {
                            messages = new object[0],
                            links = new[] { Api.Link(process.Path, "get", "Bearer", "Next") }
                        }, location: face.Path + "/validation");
                    }

                    return Failed(state, process, task, !state.OffersFacialVerification(process)
                        ? Api.Message("45049 (422)", "Too many attempts", "Your face could not be matched to your passport photo. Verify another document instead.")
                        : Api.Message("77002 (422)", "We couldn't match your face", "Your face did not match your passport photo. Try again in good light, without glasses or a hat."));
            }
        }

        /// <summary>
        /// The process of the request, when its token is the OpenID access token of the process's identity; null otherwise,
        /// with the answer to give (401, 404).
        /// </summary>
        private static Process ProcessOf(HttpContext context, ServerState state, string processId, out IResult refusal)
        {
            var process = state.FindProcess(processId);
            var identityId = Api.IdentityOf(context, state, TokenKind.Access);
            refusal = identityId == null ? Results.Unauthorized() : process == null ? Results.NotFound() : null;
            if (refusal == null && identityId != process.IdentityId)
            {
                refusal = Results.Unauthorized();
            }

            return refusal == null ? process : null;
        }

        private static IResult Accepted(HttpContext context, ServerState state, PoiTask task)
        {
            return Results.Json(Api.Task(task.Id, "Running", CheckLinks(task), state.TaskEta), statusCode: StatusCodes.Status202Accepted);
        }

        private static List<object> CheckLinks(PoiTask task)
        {
            return new List<object> { Api.Link(task.Path, "get", "Bearer", "Check") };
        }

        /// <summary>A task that failed: its message and the process's links.</summary>
        private static IResult Failed(ServerState state, Process process, PoiTask task, object message)
        {
            return Results.Json(Api.Task(task.Id, "Failed", Api.ProcessLinks(state, process), 0, new[] { message }));
        }

        /// <summary>A step the process does not offer: an error without next links (the app shows it and refreshes the process).</summary>
        private static IResult NotOffered(Process process, string title, string description)
        {
            return Api.Error(StatusCodes.Status422UnprocessableEntity, Api.SelfLinks(process), Api.Message("40002 (422)", title, description));
        }

        private static object LinkingBody(ServerState state, Process process, LinkingProcess linking, List<object> links)
        {
            var identity = state.FindIdentity(process.IdentityId);
            return new
            {
                currentName = linking.CurrentName,
                proposedName = linking.ProposedName,
                identityDetail = new { firstName = identity.FirstName, middleName = (string)null, lastName = identity.LastName },
                messages = new object[0],
                status = linking.Status,
                links
            };
        }
    }
}
