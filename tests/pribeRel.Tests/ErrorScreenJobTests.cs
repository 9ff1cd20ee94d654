/*
 * Drives the host app into three error alerts. The first comes from logging in on a device whose
 * server was restarted, the second from a refused log-in in the Mock test case openid_refused, and
 * the third from an invalid token answer in openid_error. Each test reads the alert's title or
 * code from the awaited text. After the alert's next button, it checks the last screen the app
 * printed once its input was closed.
 */
using Xunit;

namespace pribeRel.Tests
{
    /// <summary>The error screens: the implicit-bind reset, the recoverable error with retry, the OpenID system error.</summary>
    public class ErrorScreenJobTests
    {
        private const string LogIn = "tap loginButton";

        [Fact]
        public void LogInTheServerNoLongerKnows_ShowsTheImplicitBindReset_WhichResetsTheApp()
        {
            // Assigned inside the first block and read after it, so the second run reuses the
            // registered device's folder.
            string home;
            using (var server = new HostRun.ServerRun())
            using (var device = new HostRun(server: server))
            {
                device.Register(server, "bind.reset@example.com");
                // Finish closes the input and waits for a clean exit, so the device's saved state
                // is complete before the first server is killed.
                device.Finish();
                home = device.Home;
            }

            // the operator restarts the server: it knows neither the credential nor the process any more
            using var restarted = new HostRun.ServerRun();
            // The same home folder starts the same device again, now pointed at a server that has
            // no record of it.
            using var again = new HostRun(server: restarted, home: home);
            again.WaitFor("== AuthenticateActivity");
            // The password is the one Register uses by default.
            again.Send("type passwordTextField Secret#12345", LogIn);
            var alert = again.WaitFor("AlertComponentActivity_Next");
            again.Send("tap AlertComponentActivity_Next");
            var reset = HostRun.Last(again.Finish());

            Assert.Contains("AlertComponentActivity_Title \"Unable to verify\"", alert);
            Assert.Contains("AlertComponentActivity_Code \"ProcessFailed\"", alert);
            Assert.Contains("== AccountSetupActivity", reset);
        }

        [Fact]
        public void RefusedLogIn_ShowsTheRecoverableError_WhoseRetryLogsIn()
        {
            using var device = new HostRun("openid_refused");
            device.WaitFor("== AuthenticateActivity");
            device.Send("type passwordTextField MockPassw0rd!", LogIn);
            var error = device.WaitFor("AlertComponentActivity_Next");
            device.Send("tap AlertComponentActivity_Next");
            device.WaitFor("== AuthenticateActivity");
            // The second log-in, made after the alert returned to the log-in screen, must reach
            // the dashboard checked below.
            device.Send("type passwordTextField MockPassw0rd!", LogIn);

            Assert.Contains("AlertComponentActivity_Code \"OpenIdNotAuthorised\"", error);
            Assert.Contains("== DashboardActivity", HostRun.Last(device.Finish()));
        }

        [Fact]
        public void InvalidTokenAnswer_ShowsTheOpenIdSystemError_WhoseTryAgainGoesBackToTheLogIn()
        {
            using var device = new HostRun("openid_error");
            device.WaitFor("== AuthenticateActivity");
            device.Send("type passwordTextField MockPassw0rd!", LogIn);
            var error = device.WaitFor("AlertComponentActivity_Next");
            device.Send("tap AlertComponentActivity_Next", "tap AlertComponentActivity_Next");

            Assert.Contains("AlertComponentActivity_Title \"Something went wrong\"", error);
            Assert.Contains("AlertComponentActivity_Code \"AUT000002 (500)\"", error);
            Assert.Contains("== LoginActivity", HostRun.Last(device.Finish()));
        }
    }
}
