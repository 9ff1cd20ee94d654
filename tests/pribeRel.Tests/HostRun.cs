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
    /// A job run as a person runs it: the host example (the device) in a process of its own, with its own device folder
    /// (HOME), in a Mock test case or against the identity-server stand-in; input lines in, screens out.
    /// </summary>
    public sealed class HostRun : IDisposable
    {
        private static readonly string Output = AppContext.BaseDirectory.TrimEnd('/');
        private static readonly string Repository = Path.GetFullPath(Path.Combine(Output, "../../../../.."));
        private readonly Process _process;
        private readonly StringBuilder _screens = new StringBuilder();
        private int _read;

        /// <summary>Starts the device: in the Mock test case named, or (server given) in the Efix environment pointed at it;
        /// an emulator where virtualDevice holds; in Mock, a device with biometrics (and a test case that uses them) where biometrics holds.</summary>
        public HostRun(string testCase = "default", ServerRun server = null, string home = null, bool virtualDevice = false, bool biometrics = false)
        {
            Home = home ?? Directory.CreateTempSubdirectory("pribeRel-device-").FullName;
            _process = Start(Path.Combine(Output, "pribeRel.Host.dll"), start =>
            {
                start.Environment["HOME"] = Home;
                start.Environment["PRIBEREL_ENVIRONMENT"] = server == null ? "Mock" : "Efix";
                start.Environment["PRIBEREL_TESTCASE"] = testCase;
                if (virtualDevice)
                    start.Environment["PRIBEREL_DEVICE_TYPE"] = "Virtual";
                if (biometrics)
                    start.Environment["PRIBEREL_BIOMETRICS"] = "true";
                if (server != null)
                {
                    start.Environment["PRIBEREL_SERVER_URL"] = $"https://127.0.0.1:{server.Port}/";
                    start.Environment["SSL_CERT_FILE"] = server.Trust;
                }
            });
            _process.OutputDataReceived += (_, line) => { lock (_screens) _screens.AppendLine(line.Data); };
            _process.BeginOutputReadLine();
        }

        /// <summary>The device's folder: a second run given it is the same device started again.</summary>
        public string Home { get; }

        public string Screens { get { lock (_screens) return _screens.ToString(); } }

        public void Send(params string[] lines)
        {
            foreach (var line in lines)
                _process.StandardInput.WriteLine(line);
        }

        /// <summary>Waits until a screen printed since the last wait shows the text; returns those screens.</summary>
        public string WaitFor(string text, int seconds = 90)
        {
            var deadline = DateTime.UtcNow.AddSeconds(seconds);
            while (DateTime.UtcNow < deadline && !_process.HasExited)
            {
                var screens = Screens;
                var at = screens.IndexOf(text, _read, StringComparison.Ordinal);
                if (at >= 0)
                {
                    var seen = screens.Substring(_read);
                    _read = at + text.Length;
                    return seen;
                }
                Thread.Sleep(100);
            }
            throw new Xunit.Sdk.XunitException($"no screen showed \"{text}\":\n{Screens.Substring(_read)}");
        }

        /// <summary>Ends the input and waits for the device to finish; returns every screen.</summary>
        public string Finish()
        {
            _process.StandardInput.Close();
            Assert.True(_process.WaitForExit(180_000), Screens);
            _process.WaitForExit();
            return Screens;
        }

        /// <summary>The last screen printed (after the last input line).</summary>
        public static string Last(string screens) => screens.Split("\n> ").Last();

        public void Dispose()
        {
            if (!_process.HasExited) _process.Kill(true);
        }

        internal static Process Start(string dll, Action<ProcessStartInfo> settings)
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

        /// <summary>A new user registered against the server up to the dashboard, greeted by the name given.</summary>
        public void Register(ServerRun server, string email, string given = "Alex", string family = "Citizen", string password = "Secret#12345")
        {
            Send("tap registerButton", "swipe viewPager", "swipe viewPager", "swipe viewPager", "tap nextButton",
                "tap nextButton", "type emailAddress " + email, "tap nextButton");
            var code = server.WaitFor(@"email code for " + Regex.Escape(email) + @": (\d+)");
            Send("type verificationCode " + code, "tap nextButton", "tap noSecure",
                "type passwordET " + password, "type passwordET#2 " + password, "tap nextButton",
                "type givenNameET " + given, "type familyNameET " + family, "date dateOfBirthET 1990-01-01", "tap nextButton");
            WaitFor("== DashboardActivity");
        }

        /// <summary>Logs out in the settings and logs in again with the password, up to the dashboard.</summary>
        public void LogOutAndIn(string password = "Secret#12345")
        {
            Send("tap SettingsTabButton", "tap ActionTableBaseViewCell_Root#16");
            WaitFor("Are you sure you want to logout?");
            Send("tap AlertComponentActivity_Next");
            WaitFor("AlertComponentActivity_Title \"Session expired\"");
            Send("tap AlertComponentActivity_Next", "tap loginButton", "type passwordTextField " + password, "tap loginButton");
            WaitFor("== DashboardActivity");
        }

        /// <summary>The identity-server stand-in in a process of its own on a free port, and a trust bundle for its certificate.</summary>
        public sealed class ServerRun : IDisposable
        {
            private readonly Process _process;
            private readonly StringBuilder _lines = new StringBuilder();
            private int _read;

            public ServerRun()
            {
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                Port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                var configuration = Path.GetFileName(Path.GetDirectoryName(Output));
                _process = Start(Path.Combine(Repository, "stubs/IdentityServer/bin", configuration, "net10.0/IdentityServer.dll"),
                    start => start.Environment["IDENTITY_SERVER_PORT"] = Port.ToString());
                _process.OutputDataReceived += (_, line) => { lock (_lines) _lines.AppendLine(line.Data); };
                _process.BeginOutputReadLine();

                // the device trusts the server's TLS certificate (the app pins it as well)
                Trust = Path.Combine(Path.GetTempPath(), $"pribeRel-trust-{Port}.pem");
                var certificate = Convert.ToBase64String(File.ReadAllBytes(Path.Combine(Repository, "src/Application/Launcher/Certificates/cert_efix.crt")), Base64FormattingOptions.InsertLineBreaks);
                var system = File.Exists("/etc/ssl/certs/ca-certificates.crt") ? File.ReadAllText("/etc/ssl/certs/ca-certificates.crt") : "";
                File.WriteAllText(Trust, system + "\n-----BEGIN CERTIFICATE-----\n" + certificate + "\n-----END CERTIFICATE-----\n");

                for (var attempt = 0; ; attempt++)
                {
                    try
                    {
                        using var client = new TcpClient();
                        client.Connect(IPAddress.Loopback, Port);
                        break;
                    }
                    catch (SocketException) when (attempt < 150)
                    {
                        Thread.Sleep(200);
                    }
                }
            }

            public int Port { get; }
            public string Trust { get; }
            public string Lines { get { lock (_lines) return _lines.ToString(); } }

            /// <summary>An operator command typed on the server's console.</summary>
            public void Command(string line) => _process.StandardInput.WriteLine(line);

            /// <summary>Waits for a line printed since the last wait that matches; returns its first group (or the match).</summary>
            public string WaitFor(string pattern, int seconds = 90)
            {
                var deadline = DateTime.UtcNow.AddSeconds(seconds);
                while (DateTime.UtcNow < deadline)
                {
                    var match = new Regex(pattern).Match(Lines, _read);
                    if (match.Success)
                    {
                        _read = match.Index + match.Length;
                        return match.Groups.Count > 1 ? match.Groups[1].Value : match.Value;
                    }
                    Thread.Sleep(100);
                }
                throw new Xunit.Sdk.XunitException($"the server printed nothing like {pattern}:\n{Lines}");
            }

            public void Dispose()
            {
                if (!_process.HasExited) _process.Kill(true);
                File.Delete(Trust);
            }
        }
    }
}
