// Stand-in for the services and back office that drive the identity server: lines typed on the server's console.
//   login IDENTITY_ID SERVICE_NAME [REFERENCE_CODE]   a service asks the identity to approve a log-in: an
//                                                     AuthenticationRequired event on each of its devices with a 4-digit
//                                                     reference code: the one given, which the person must type in the app,
//                                                     or one the server makes (printed), which the app shows to match
//   renew IDENTITY_ID                                 the identity's newest credential must be renewed: a
//                                                     CredentialRenewalRequired event on the devices holding it
//   identities                                        lists the identities, their strength and devices
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Extensions.DependencyInjection;

namespace IdentityServer
{
    public static class Operator
    {
        public const string Help = "commands: login IDENTITY_ID SERVICE_NAME [REFERENCE_CODE] | renew IDENTITY_ID | identities";

        /// <summary>Reads commands from input on a thread of their own until it ends, answering on the state's output.</summary>
        public static void Listen(IServiceProvider services, TextReader input)
        {
            var state = services.GetRequiredService<ServerState>();
            state.Output.WriteLine(Help);
            var reader = new Thread(() =>
            {
                string line;
                while ((line = ReadLine(input)) != null)
                {
                    if (!string.IsNullOrWhiteSpace(line))
                    {
                        Execute(state, line.Trim());
                    }
                }
            })
            {
                IsBackground = true,
                Name = "operator"
            };
            reader.Start();
        }

        /// <summary>Carries out one command line; what it did (or why not) goes to the state's output.</summary>
        public static void Execute(ServerState state, string line)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (words[0].ToLowerInvariant())
            {
                case "login" when words.Length == 3 || words.Length == 4:
                    Login(state, words[1], words[2], words.Length == 4 ? words[3] : null);
                    break;
                case "renew" when words.Length == 2:
                    Renew(state, words[1]);
                    break;
                case "identities" when words.Length == 1:
                    foreach (var identity in state.AllIdentities())
                    {
                        var process = state.FindProcess(identity.ProcessId);
                        state.Output.WriteLine($"identity {identity.Id}: {identity.Email}, {identity.FirstName} {identity.LastName}, "
                            + $"{(process == null ? "" : state.Strength(process))}, {state.DevicesOf(identity.Id).Count} device(s)");
                    }

                    break;
                default:
                    state.Output.WriteLine(Help);
                    break;
            }
        }

        private static void Login(ServerState state, string identityId, string serviceName, string referenceCode)
        {
            if (state.FindIdentity(identityId) == null)
            {
                state.Output.WriteLine($"no identity {identityId}");
                return;
            }

            if (referenceCode != null && !System.Text.RegularExpressions.Regex.IsMatch(referenceCode, @"^\d{4}$"))
            {
                state.Output.WriteLine("a reference code has 4 digits");
                return;
            }

            var request = state.RequestLogin(identityId, serviceName, referenceCode);
            state.Output.WriteLine(request == null
                ? $"identity {identityId} has no registered device"
                : $"log-in to {serviceName} sent to identity {identityId} ({request.CorrelationId}), reference code "
                  + request.ReferenceCode + (request.MustTypeCode ? " (to type in the app)" : " (to match in the app)"));
        }

        private static void Renew(ServerState state, string identityId)
        {
            var credential = state.ActiveCredentialsOf(identityId).LastOrDefault();
            if (credential == null)
            {
                state.Output.WriteLine($"identity {identityId} has no credential");
                return;
            }

            if (!state.DevicesOf(identityId).Any())
            {
                state.Output.WriteLine($"identity {identityId} has no registered device");
                return;
            }

            state.RequestCredentialRenewal(credential.Id);
        }

        private static string ReadLine(TextReader input)
        {
            try
            {
                return input.ReadLine();
            }
            catch (IOException)
            {
                return null;
            }
        }
    }
}
