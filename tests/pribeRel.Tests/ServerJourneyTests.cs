using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace pribeRel.Tests
{
    /// <summary>
    /// The new user's journey (J1, J3-J10) as it is run here: the identity-server stand-in on this machine, and the app
    /// on the host example in the Efix environment pointed at it, each in its own process.
    /// </summary>
    public class ServerJourneyTests
    {
        private static readonly string Output = AppContext.BaseDirectory.TrimEnd('/');
        private static readonly string Repository = Path.GetFullPath(Path.Combine(Output, "../../../../.."));

        private static Process Run(string dll, Action<ProcessStartInfo> settings)
        {
            var start = new ProcessStartInfo("dotnet", $"exec \"{dll}\"")
            {
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
                WorkingDirectory = Path.GetDirectoryName(dll)
            };
            settings(start);
            var process = Process.Start(start);
            process.ErrorDataReceived += (_, _) => { };
            process.BeginErrorReadLine();
            return process;
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static bool Listening(int port)
        {
            for (var attempt = 0; attempt < 150; attempt++)
            {
                try
                {
                    using var client = new TcpClient();
                    client.Connect(IPAddress.Loopback, port);
                    return true;
                }
                catch (SocketException)
                {
                    Thread.Sleep(200);
                }
            }
            return false;
        }

        [Fact]
        public void NewUser_GoesFromTheWelcomeScreenToTheDashboard_AgainstTheServer()
        {
            var port = FreePort();
            var configuration = Path.GetFileName(Path.GetDirectoryName(Output));
            var serverLines = new StringBuilder();
            using var server = Run(Path.Combine(Repository, "stubs/IdentityServer/bin", configuration, "net10.0/IdentityServer.dll"),
                start => start.Environment["IDENTITY_SERVER_PORT"] = port.ToString());
            server.OutputDataReceived += (_, line) => { lock (serverLines) serverLines.AppendLine(line.Data); };
            server.BeginOutputReadLine();
            Assert.True(Listening(port), "the server did not start: " + serverLines);

            // the device trusts the server's TLS certificate (the app pins it as well)
            var trust = Path.Combine(Path.GetTempPath(), $"pribeRel-trust-{port}.pem");
            var certificate = Convert.ToBase64String(File.ReadAllBytes(Path.Combine(Repository, "001_ApplicationLauncher/src/Application.Launcher/Certificates/cert_efix.crt")), Base64FormattingOptions.InsertLineBreaks);
            var system = File.Exists("/etc/ssl/certs/ca-certificates.crt") ? File.ReadAllText("/etc/ssl/certs/ca-certificates.crt") : "";
            File.WriteAllText(trust, system + "\n-----BEGIN CERTIFICATE-----\n" + certificate + "\n-----END CERTIFICATE-----\n");

            var screens = new StringBuilder();
            using var app = Run(Path.Combine(Output, "pribeRel.Host.dll"), start =>
            {
                start.Environment["PRIBEREL_ENVIRONMENT"] = "Efix";
                start.Environment["PRIBEREL_SERVER_URL"] = $"https://127.0.0.1:{port}/";
                start.Environment["SSL_CERT_FILE"] = trust;
            });
            app.OutputDataReceived += (_, line) => { lock (screens) screens.AppendLine(line.Data); };
            app.BeginOutputReadLine();
            try
            {
                foreach (var command in new[]
                {
                    "tap registerButton", "swipe viewPager", "swipe viewPager", "swipe viewPager", "tap nextButton",
                    "tap nextButton", "type emailAddress alex.citizen@example.com", "tap nextButton"
                })
                    app.StandardInput.WriteLine(command);

                Match code = Match.Empty;
                var deadline = DateTime.UtcNow.AddSeconds(90);
                while (!code.Success && DateTime.UtcNow < deadline)
                {
                    Thread.Sleep(200);
                    lock (serverLines) code = Regex.Match(serverLines.ToString(), @"email code for alex\.citizen@example\.com: (\d+)");
                }
                Assert.True(code.Success, serverLines + "\n" + screens);

                foreach (var command in new[]
                {
                    "type verificationCode " + code.Groups[1].Value, "tap nextButton", "tap noSecure",
                    "type passwordET Secret#12345", "type passwordET#2 Secret#12345", "tap nextButton",
                    "type givenNameET Alex", "type familyNameET Citizen", "date dateOfBirthET 1990-01-01", "tap nextButton"
                })
                    app.StandardInput.WriteLine(command);
                app.StandardInput.Close();
                Assert.True(app.WaitForExit(180_000), screens.ToString());
                app.WaitForExit();

                var lastScreen = screens.ToString().Split("> ").Last();
                Assert.Contains("== DashboardActivity", lastScreen);
            }
            finally
            {
                if (!app.HasExited) app.Kill(true);
                if (!server.HasExited) server.Kill(true);
                File.Delete(trust);
            }
        }
    }
}
