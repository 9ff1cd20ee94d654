// Stand-in for the identity server's document verification (the checks a real server makes with the document issuers):
// the identity documents a process submits, the tasks the app polls while they are checked, the name linking processes
// a document with a changed family name starts, and the facial verification against the passport. A document is verified
// when its details are complete and match the identity (DocumentCheck.cs); each verified document raises the identity
// proofing level (ServerState.Strength).
using System;
using System.Collections.Generic;
using System.Linq;

namespace IdentityServer
{
    public enum DocumentState
    {
        Checking,
        Verified,
        Failed,
        /// <summary>Its family name differs from the identity's: it waits for a linking document (marriage, change of name).</summary>
        Linking,
        Cancelled
    }

    /// <summary>A document submitted to a process (or to one of its linking processes).</summary>
    public class Document
    {
        public string Id { get; set; }

        public DocumentKind Kind { get; set; }

        public DocumentRequest Details { get; set; }

        public DocumentState State { get; set; }

        public DocumentCheck.Outcome Outcome { get; set; }

        /// <summary>The linking process it started (State Linking) or, for a linking document, the one it was submitted to.</summary>
        public string LinkingProcessId { get; set; }

        /// <summary>The document's URL, the Location of its verification.</summary>
        public string Path { get; set; }
    }

    /// <summary>
    /// A name linking process: the identity's name and the name on a document differ by the family name; a marriage or
    /// change-of-name certificate that names both links them, and the document is then verified.
    /// </summary>
    public class LinkingProcess
    {
        public string Id { get; set; }

        public string ProcessId { get; set; }

        public string TriggerDocumentId { get; set; }

        public string CurrentName { get; set; }

        public string ProposedName { get; set; }

        public string ProposedFamilyName { get; set; }

        /// <summary>Pending, Success or Cancelled (the app's LinkingProcessStatus names).</summary>
        public string Status { get; set; }

        public string Path { get; set; }
    }

    /// <summary>A facial verification: the liveness token handed to the device, matched against the passport photo.</summary>
    public class FacialVerification
    {
        public string Id { get; set; }

        public string ProcessId { get; set; }

        public string Token { get; set; }

        public int FailedMatches { get; set; }

        public bool Verified { get; set; }

        public string Path { get; set; }
    }

    public enum TaskKind
    {
        Document,
        FacialVerificationStart,
        FacialVerificationValidation
    }

    /// <summary>Work the server does in the background for a process; the app polls its Check link.</summary>
    public class PoiTask
    {
        public string Id { get; set; }

        public string ProcessId { get; set; }

        public TaskKind Kind { get; set; }

        public string DocumentId { get; set; }

        public string FacialVerificationId { get; set; }

        /// <summary>The validation token the device sent (facial verification validation).</summary>
        public string ValidationToken { get; set; }

        public int Polls { get; set; }

        /// <summary>Null while running; then the outcome, given again to later polls.</summary>
        public bool? Passed { get; set; }

        public string Path => "/api/v1/poi/" + ProcessId + "/tasks/" + Id;
    }

    public partial class ServerState
    {
        /// <summary>The facial verifications that fail to match before the process offers no more.</summary>
        public const int MaxFailedFaceMatches = 3;

        private readonly Dictionary<string, PoiTask> _poiTasks = new Dictionary<string, PoiTask>();
        private readonly Dictionary<string, LinkingProcess> _linkingProcesses = new Dictionary<string, LinkingProcess>();
        private readonly Dictionary<string, FacialVerification> _facialVerifications = new Dictionary<string, FacialVerification>();

        /// <summary>The polls of a task's Check link answered "Running" before the outcome.</summary>
        public int RunningPolls { get; set; } = 1;

        /// <summary>The seconds the app is told to wait before it checks a task again.</summary>
        public int TaskEta { get; set; } = 1;

        /// <summary>The verified documents that count for the identity proofing level.</summary>
        public int VerifiedDocumentCount(Process process)
        {
            lock (_coreLock)
            {
                return process.Documents.Count(d => d.State == DocumentState.Verified && !d.Kind.LinksNames);
            }
        }

        /// <summary>
        /// The kinds of document the process takes now: in its documents stage, until two documents are verified, each
        /// kind the configuration's capabilities allow and that is neither verified nor waiting for its linking.
        /// </summary>
        public IReadOnlyList<DocumentKind> OfferedDocumentKinds(Process process)
        {
            lock (_coreLock)
            {
                if (process.Stage != ProcessStage.Documents || VerifiedDocumentCount(process) >= 2)
                {
                    return new List<DocumentKind>();
                }

                return DocumentKind.All
                    .Where(kind => !kind.LinksNames && (kind.Capability == null || Capabilities.Contains(kind.Capability)))
                    .Where(kind => !process.Documents.Any(d => d.Kind == kind && (d.State == DocumentState.Verified || d.State == DocumentState.Linking)))
                    .ToList();
            }
        }

        /// <summary>Whether the process offers the facial verification: its passport is verified and its face not yet.</summary>
        public bool OffersFacialVerification(Process process)
        {
            lock (_coreLock)
            {
                return process.Stage == ProcessStage.Documents && !process.FaceVerified && Capabilities.Contains("FvsPassport")
                    && process.Documents.Any(d => d.Kind == DocumentKind.Passport && d.State == DocumentState.Verified)
                    && _facialVerifications.Values.Where(f => f.ProcessId == process.Id).Sum(f => f.FailedMatches) < MaxFailedFaceMatches;
            }
        }

        /// <summary>The process's linking processes that wait for a linking document.</summary>
        public IReadOnlyList<LinkingProcess> PendingLinkingProcesses(Process process)
        {
            lock (_coreLock)
            {
                return _linkingProcesses.Values.Where(l => l.ProcessId == process.Id && l.Status == "Pending").ToList();
            }
        }

        /// <summary>Takes a document of the kind for checking: its task, whose Check link the app polls.</summary>
        public PoiTask SubmitDocument(Process process, DocumentKind kind, DocumentRequest details, LinkingProcess linking = null)
        {
            lock (_coreLock)
            {
                var document = new Document { Id = NewId(), Kind = kind, Details = details, State = DocumentState.Checking };
                document.Path = (linking == null ? process.Path + "/documents" : linking.Path) + "/" + kind.Collection + "/" + document.Id;
                document.LinkingProcessId = linking?.Id;
                process.Documents.Add(document);
                var task = new PoiTask { Id = NewId(), ProcessId = process.Id, Kind = TaskKind.Document, DocumentId = document.Id };
                _poiTasks[task.Id] = task;
                Output.WriteLine($"{kind.Title} {document.Id} submitted to process {process.Id}");
                return task;
            }
        }

        public PoiTask FindTask(string taskId)
        {
            lock (_coreLock)
            {
                return taskId != null && _poiTasks.TryGetValue(taskId, out var task) ? task : null;
            }
        }

        public Document FindDocument(Process process, string documentId)
        {
            lock (_coreLock)
            {
                return process.Documents.FirstOrDefault(d => d.Id == documentId);
            }
        }

        public LinkingProcess FindLinkingProcess(string linkingProcessId)
        {
            lock (_coreLock)
            {
                return linkingProcessId != null && _linkingProcesses.TryGetValue(linkingProcessId, out var linking) ? linking : null;
            }
        }

        public FacialVerification FindFacialVerification(string facialVerificationId)
        {
            lock (_coreLock)
            {
                return facialVerificationId != null && _facialVerifications.TryGetValue(facialVerificationId, out var face) ? face : null;
            }
        }

        /// <summary>
        /// A poll of the task: false while it runs (the first RunningPolls polls); then true, with the work done once:
        /// the document checked, the facial verification started or its liveness token matched.
        /// </summary>
        public bool PollTask(PoiTask task)
        {
            lock (_coreLock)
            {
                task.Polls++;
                if (task.Polls <= RunningPolls)
                {
                    return false;
                }

                if (task.Passed == null)
                {
                    task.Passed = Complete(task);
                }

                return true;
            }
        }

        /// <summary>Starts a facial verification of the process: its task, whose outcome hands out the liveness token.</summary>
        public PoiTask StartFacialVerification(Process process)
        {
            lock (_coreLock)
            {
                var face = new FacialVerification { Id = NewId(), ProcessId = process.Id, Token = NewId() + NewId() };
                face.Path = process.Path + "/facialVerification/" + face.Id;
                _facialVerifications[face.Id] = face;
                var task = new PoiTask { Id = NewId(), ProcessId = process.Id, Kind = TaskKind.FacialVerificationStart, FacialVerificationId = face.Id };
                _poiTasks[task.Id] = task;
                Output.WriteLine($"facial verification {face.Id} started for process {process.Id}");
                return task;
            }
        }

        /// <summary>Takes the liveness token the device returned for matching: its task.</summary>
        public PoiTask ValidateFacialVerification(Process process, FacialVerification face, string validationToken)
        {
            lock (_coreLock)
            {
                var task = new PoiTask
                {
                    Id = NewId(), ProcessId = process.Id, Kind = TaskKind.FacialVerificationValidation,
                    FacialVerificationId = face.Id, ValidationToken = validationToken
                };
                _poiTasks[task.Id] = task;
                return task;
            }
        }

        /// <summary>Cancels the linking process: its trigger document stays unverified.</summary>
        public void CancelLinking(LinkingProcess linking)
        {
            lock (_coreLock)
            {
                if (linking.Status != "Pending")
                {
                    return;
                }

                linking.Status = "Cancelled";
                var process = FindProcess(linking.ProcessId);
                var trigger = process?.Documents.FirstOrDefault(d => d.Id == linking.TriggerDocumentId);
                if (trigger != null)
                {
                    trigger.State = DocumentState.Cancelled;
                }

                Output.WriteLine($"linking process {linking.Id} cancelled");
            }
        }

        private bool Complete(PoiTask task)
        {
            var process = FindProcess(task.ProcessId);
            switch (task.Kind)
            {
                case TaskKind.Document:
                    return CheckDocument(process, process.Documents.First(d => d.Id == task.DocumentId));
                case TaskKind.FacialVerificationStart:
                    return true;
                default:
                    var face = FindFacialVerification(task.FacialVerificationId);
                    if (!face.Verified && task.ValidationToken == face.Token)
                    {
                        face.Verified = true;
                        process.FaceVerified = true;
                        Output.WriteLine($"face of process {process.Id} verified against its passport: {Strength(process)}");
                    }
                    else if (!face.Verified)
                    {
                        face.FailedMatches++;
                        Output.WriteLine($"face of process {process.Id} not matched ({face.FailedMatches})");
                    }

                    return face.Verified;
            }
        }

        private bool CheckDocument(Process process, Document document)
        {
            var identity = FindIdentity(process.IdentityId);
            var linking = FindLinkingProcess(document.LinkingProcessId);
            document.Outcome = linking != null
                ? DocumentCheck.CheckLinking(document.Kind, document.Details, identity, linking)
                : DocumentCheck.Check(document.Kind, document.Details, identity);
            if (document.Outcome.Result == DocumentCheck.Result.NameChanged
                && !Capabilities.Contains("MarriageCertificate") && !Capabilities.Contains("ChangeOfName"))
            {
                document.Outcome = new DocumentCheck.Outcome { Result = DocumentCheck.Result.Failed, Reason = "the name is not the identity's" };
            }

            switch (document.Outcome.Result)
            {
                case DocumentCheck.Result.Verified:
                    document.State = DocumentState.Verified;
                    if (linking != null)
                    {
                        linking.Status = "Success";
                        var trigger = process.Documents.First(d => d.Id == linking.TriggerDocumentId);
                        trigger.State = DocumentState.Verified;
                        Output.WriteLine($"{document.Kind.Title} {document.Id} links {linking.CurrentName} and {linking.ProposedName}: {trigger.Kind.Title} {trigger.Id} verified");
                    }
                    else
                    {
                        Output.WriteLine($"{document.Kind.Title} {document.Id} verified");
                    }

                    Output.WriteLine($"process {process.Id}: {Strength(process)}");
                    return true;
                case DocumentCheck.Result.NameChanged:
                    document.State = DocumentState.Linking;
                    var started = new LinkingProcess
                    {
                        Id = NewId(),
                        ProcessId = process.Id,
                        TriggerDocumentId = document.Id,
                        CurrentName = identity.FirstName + " " + identity.LastName,
                        ProposedName = document.Outcome.GivenNames + " " + document.Outcome.FamilyName,
                        ProposedFamilyName = document.Outcome.FamilyName,
                        Status = "Pending"
                    };
                    started.Path = document.Path + "/nameLinkingProcess/" + started.Id;
                    _linkingProcesses[started.Id] = started;
                    document.LinkingProcessId = started.Id;
                    Output.WriteLine($"{document.Kind.Title} {document.Id} is in the name {started.ProposedName}: linking process {started.Id}");
                    return true;
                default:
                    document.State = DocumentState.Failed;
                    Output.WriteLine($"{document.Kind.Title} {document.Id} not verified: {document.Outcome.Reason}");
                    return false;
            }
        }
    }
}
