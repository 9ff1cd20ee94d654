// Stand-in for the identity server's own records: the identities, the proof-of-identity processes that create them (the
// terms accepted, the email address and the code sent to it, the wrong codes counted, the personal details), and the
// identity proofing level the verified documents give (documents: ServerState.Documents.cs). Each part of the server adds
// its own state in a file of its own (public partial class ServerState).
//
// What the parts share (the other files use only these members of the core):
//   Output                                   the server's messages (e-mailed codes, log-in answers, ...): one line each
//   IdentityIdForAssuranceToken(token)       the identity id the assurance token of an email verification stands for, or
//                                            null (expired, unknown). The identity is created when the email is verified:
//                                            its id exists before any credential, so the credential issue (Certificate
//                                            links) gives the credential to that identity.
//   FindByAssuranceToken(token)              the process of that assurance token (its IdentityId, Email, ...), or null
//   FindIdentity(identityId)                 the identity: Id, Email, FirstName, LastName, DateOfBirth (null until the
//                                            personal details are captured), ProcessId; null when unknown
//   FindProcess(processId)                   the process
//   QueueDeviceEvent(identityId, credentialId, eventType, correlationId, links)   (ServerState.Devices.cs) queues an event
//                                            (AuthenticationRequired, CredentialRenewalRequired, CredentialBoundToDevice)
//                                            for the devices the identity registered with that credential (all its devices
//                                            when credentialId is null or none was registered with it); the event gets a
//                                            Remove link of its own besides the links given (EventLink)
// and from the credentials part (ServerState.Credentials.cs): IdentityIdForCredentialToken, IdentityIdForAccessToken,
// IdentityIdForAssertion, CreateToken, ActiveCredentialsOf, RequestCredentialRenewal.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Claims;
using System.Security.Cryptography;

namespace IdentityServer
{
    /// <summary>A person's identity: created when the email address of its process is verified.</summary>
    public class Identity
    {
        public string Id { get; set; }

        public string Email { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        /// <summary>Null until the personal details are captured.</summary>
        public DateTime? DateOfBirth { get; set; }

        public string ProcessId { get; set; }
    }

    /// <summary>Where a proof-of-identity process stands: the step it waits for.</summary>
    public enum ProcessStage
    {
        Email,
        EmailVerification,
        PersonalDetails,
        Documents
    }

    /// <summary>A proof-of-identity process: from the accepted terms to the identity and its documents.</summary>
    public class Process
    {
        public string Id { get; set; }

        public string AcceptedTermsVersion { get; set; }

        public ProcessStage Stage { get; set; }

        /// <summary>The address the code was sent to (the identity's address once verified).</summary>
        public string Email { get; set; }

        public string Code { get; set; }

        /// <summary>The wrong codes given for the code sent last.</summary>
        public int WrongCodes { get; set; }

        public string AssuranceToken { get; set; }

        public DateTime AssuranceTokenExpires { get; set; }

        /// <summary>Null until the email is verified.</summary>
        public string IdentityId { get; set; }

        public bool FaceVerified { get; set; }

        public List<Document> Documents { get; } = new List<Document>();

        public string Path => "/api/v1/poi/" + Id;
    }

    public partial class ServerState
    {
        /// <summary>The wrong email codes after which the code is void and the email address is asked for again.</summary>
        public const int MaxWrongCodes = 3;

        private readonly object _coreLock = new object();
        private readonly Dictionary<string, Process> _processes = new Dictionary<string, Process>();
        private readonly Dictionary<string, Identity> _identities = new Dictionary<string, Identity>();

        public ServerState(TextWriter output)
        {
            Output = TextWriter.Synchronized(output ?? TextWriter.Null);
            LogFolder = Environment.GetEnvironmentVariable("IDENTITY_SERVER_LOG_FOLDER")
                ?? System.IO.Path.Combine(System.IO.Path.GetTempPath(), "identity-server-logs");
        }

        /// <summary>Where the server writes what a real server would send elsewhere (e-mails) or log: one line a message.</summary>
        public TextWriter Output { get; }

        /// <summary>The version of the terms and conditions the app must accept.</summary>
        public string TermsVersion { get; set; } = "1.0";

        public string TermsUrl { get; set; } = "https://efix.identity.example/termsAndConditions/1.0";

        /// <summary>The capabilities the configuration switches on (names of the app's Capability enum).</summary>
        public List<string> Capabilities { get; } = new List<string>
        {
            "UpdateEmail", "PassportOCR", "MedicareOCR", "CaptureDeviceAustralianPhotoID", "FvsPassport", "AustralianVisa",
            "ImmiCard", "CitizenshipCertificate", "MarriageCertificate", "ChangeOfName"
        };

        /// <summary>The page of a newer version the app must upgrade to (an UpgradePage link), or null: no upgrade.</summary>
        public string UpgradeUrl { get; set; }

        /// <summary>The alerts (outages, notices) the configuration carries: none by default.</summary>
        public List<Alert> Alerts { get; } = new List<Alert>();

        /// <summary>The folder the logs the app ships are written to.</summary>
        public string LogFolder { get; set; }

        /// <summary>How long an assurance token (earned by the email verification) is good for.</summary>
        public TimeSpan AssuranceTokenLifetime { get; set; } = TimeSpan.FromHours(1);

        /// <summary>Starts a process for the accepted terms version; null when that is not the current version.</summary>
        public Process StartProcess(string acceptedVersion)
        {
            if (acceptedVersion != TermsVersion)
            {
                return null;
            }

            var process = new Process { Id = NewId(), AcceptedTermsVersion = acceptedVersion, Stage = ProcessStage.Email };
            lock (_coreLock)
            {
                _processes[process.Id] = process;
            }

            Output.WriteLine($"process {process.Id} started");
            return process;
        }

        public Process FindProcess(string processId)
        {
            lock (_coreLock)
            {
                return processId != null && _processes.TryGetValue(processId, out var process) ? process : null;
            }
        }

        public Identity FindIdentity(string identityId)
        {
            lock (_coreLock)
            {
                return identityId != null && _identities.TryGetValue(identityId, out var identity) ? identity : null;
            }
        }

        public IReadOnlyList<Identity> AllIdentities()
        {
            lock (_coreLock)
            {
                return _identities.Values.ToList();
            }
        }

        /// <summary>The process whose email verification earned that assurance token, while the token holds; null otherwise.</summary>
        public Process FindByAssuranceToken(string token)
        {
            if (string.IsNullOrWhiteSpace(token))
            {
                return null;
            }

            lock (_coreLock)
            {
                var process = _processes.Values.FirstOrDefault(p => p.AssuranceToken == token);
                return process != null && process.AssuranceTokenExpires > DateTime.UtcNow ? process : null;
            }
        }

        /// <summary>The identity id of the assurance token (Certificate links), or null.</summary>
        public string IdentityIdForAssuranceToken(string token)
        {
            return FindByAssuranceToken(token)?.IdentityId;
        }

        /// <summary>Sends (prints) a new code to the address and waits for it; false when the process is past its email.</summary>
        public bool SubmitEmail(Process process, string email)
        {
            lock (_coreLock)
            {
                if (process.Stage != ProcessStage.Email && process.Stage != ProcessStage.EmailVerification)
                {
                    return false;
                }

                process.Email = email.Trim();
                process.Stage = ProcessStage.EmailVerification;
                SendCode(process);
                return true;
            }
        }

        /// <summary>Sends (prints) a new code to the address the process waits to verify; false when it waits for none.</summary>
        public bool ResendCode(Process process)
        {
            lock (_coreLock)
            {
                if (process.Stage != ProcessStage.EmailVerification)
                {
                    return false;
                }

                SendCode(process);
                return true;
            }
        }

        /// <summary>Drops the address waiting for its code: the process asks for an address again.</summary>
        public bool CancelEmailVerification(Process process)
        {
            lock (_coreLock)
            {
                if (process.Stage != ProcessStage.EmailVerification && process.Stage != ProcessStage.Email)
                {
                    return false;
                }

                process.Stage = ProcessStage.Email;
                process.Email = null;
                process.Code = null;
                process.WrongCodes = 0;
                return true;
            }
        }

        /// <summary>
        /// Checks the code the person typed. The right code verifies the address: the identity is created and the process
        /// earns its assurance token. A wrong code is counted; the third makes the code void and the process asks for the
        /// email address again.
        /// </summary>
        public EmailVerificationOutcome VerifyEmail(Process process, string email, string code)
        {
            lock (_coreLock)
            {
                if (process.Stage != ProcessStage.EmailVerification)
                {
                    return EmailVerificationOutcome.NotWaiting;
                }

                var sameAddress = email == null || string.Equals(email.Trim(), process.Email, StringComparison.OrdinalIgnoreCase);
                if (!sameAddress || code == null || code.Trim() != process.Code)
                {
                    process.WrongCodes++;
                    if (process.WrongCodes < MaxWrongCodes)
                    {
                        return EmailVerificationOutcome.WrongCode;
                    }

                    process.Stage = ProcessStage.Email;
                    process.Code = null;
                    process.WrongCodes = 0;
                    Output.WriteLine($"too many wrong codes for {process.Email}: the code is void");
                    return EmailVerificationOutcome.TooManyAttempts;
                }

                var identity = new Identity { Id = NewId(), Email = process.Email, ProcessId = process.Id };
                _identities[identity.Id] = identity;
                process.IdentityId = identity.Id;
                process.Code = null;
                process.WrongCodes = 0;
                process.Stage = ProcessStage.PersonalDetails;
                var now = DateTime.UtcNow;
                process.AssuranceTokenExpires = now.Add(AssuranceTokenLifetime);
                process.AssuranceToken = CreateToken(null, null, new[]
                {
                    new Claim("sub", process.Id),
                    new Claim("acr", "P1"),
                    new Claim("token_use", "assurance")
                }, now, process.AssuranceTokenExpires);
                Output.WriteLine($"email {identity.Email} verified: identity {identity.Id}");
                return EmailVerificationOutcome.Verified;
            }
        }

        /// <summary>Keeps the person's names and date of birth on the identity; the process then waits for documents.</summary>
        public bool SubmitPersonalDetails(Process process, string firstName, string lastName, DateTime dateOfBirth)
        {
            lock (_coreLock)
            {
                var identity = FindIdentity(process.IdentityId);
                if (identity == null || process.Stage != ProcessStage.PersonalDetails)
                {
                    return false;
                }

                identity.FirstName = (firstName ?? "").Trim();
                identity.LastName = lastName.Trim();
                identity.DateOfBirth = dateOfBirth.Date;
                process.Stage = ProcessStage.Documents;
                Output.WriteLine($"personal details of identity {identity.Id}: {identity.FirstName} {identity.LastName}, born {identity.DateOfBirth:yyyy-MM-dd}");
                return true;
            }
        }

        /// <summary>Changes the identity's email address (a verified email variation).</summary>
        public void ChangeEmail(Identity identity, string email)
        {
            lock (_coreLock)
            {
                var old = identity.Email;
                identity.Email = email;
                var process = FindProcess(identity.ProcessId);
                if (process != null)
                {
                    process.Email = email;
                }

                Output.WriteLine($"identity {identity.Id} changed its email from {old} to {email}");
            }
        }

        /// <summary>Whether another identity has that email address.</summary>
        public bool EmailTakenByOther(Identity identity, string email)
        {
            lock (_coreLock)
            {
                return _identities.Values.Any(i => i.Id != identity.Id && string.Equals(i.Email, email, StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>
        /// The identity proofing level the process has reached, as a name of the app's IdentityProofingLevel (which the
        /// dashboard shows as a strength: Authenticated = Basic, Proofing100 = Standard, Proofing200(Plus) = Strong):
        /// P1 until the personal details are captured (level 1 not yet reached, strength unknown);
        /// Authenticated (level 1, Basic) with no verified document;
        /// Proofing100 (level 2, Standard) after one verified document;
        /// Proofing200 (level 3, Strong) after two; Proofing200Plus when the face was verified against the passport too.
        /// </summary>
        public string Strength(Process process)
        {
            lock (_coreLock)
            {
                if (process.Stage != ProcessStage.Documents)
                {
                    return "P1";
                }

                var verified = VerifiedDocumentCount(process);
                if (verified == 0)
                {
                    return "Authenticated";
                }

                if (verified == 1)
                {
                    return "Proofing100";
                }

                return process.FaceVerified ? "Proofing200Plus" : "Proofing200";
            }
        }

        /// <summary>The process's state as the app's ProcessState names it: Pending until the personal details, then Success.</summary>
        public string Status(Process process)
        {
            return process.Stage == ProcessStage.Documents ? "Success" : "Pending";
        }

        private void SendCode(Process process)
        {
            process.Code = RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6");
            process.WrongCodes = 0;
            Output.WriteLine($"email code for {process.Email}: {process.Code}");
        }

        /// <summary>A new id as the server's ids look: 32 hex digits.</summary>
        public static string NewId()
        {
            return Guid.NewGuid().ToString("N");
        }
    }

    public enum EmailVerificationOutcome
    {
        Verified,
        WrongCode,
        TooManyAttempts,
        NotWaiting
    }

    /// <summary>An alert of the configuration (013 AppAlert).</summary>
    public class Alert
    {
        public string AlertKey { get; set; }

        public string Message { get; set; }

        public string Type { get; set; }

        public bool SystemOutage { get; set; }

        public DateTime StartDateTime { get; set; }

        public DateTime EndDateTime { get; set; }
    }
}
