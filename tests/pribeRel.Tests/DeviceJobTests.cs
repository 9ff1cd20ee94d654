/*
 * Plays device journeys through HostRun, some against a ServerRun, sending commands such as link,
 * network and token. The tests assert on the screen log that Finish returns, on what WaitFor
 * matches, and on server output. HostRun.Last selects the part of the log each test treats as the
 * final screen.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace pribeRel.Tests
{
    /// <summary>
    /// Jobs that rest on what the person does to the device rather than on the screen: follow a link in a text, lose
    /// the network, get a new push token.
    /// </summary>
    public class DeviceJobTests
    {
        [Fact]
        public void IdentityStrengthLink_OpensTheIdentityStrengthPopup()
        {
            using var server = new HostRun.ServerRun();
            using var device = new HostRun(server: server);
            device.Register(server, "j14@example.com");

            device.Send("link IdentityStrengthTitle Basic", "tap GenericPopupButton");
            var screens = device.Finish();
            // Cuts the log at the last line of the form "> link", so the assertions see only what
            // followed the link.
            var link = screens.Substring(screens.LastIndexOf("> link"));

            Assert.Contains("-- dialog: Identity strength screen", link);
            Assert.Contains("GenericPopupTitle \"Identity strength\"", link);
            Assert.DoesNotContain("sent to another app", link);
            Assert.DoesNotContain("-- dialog:", HostRun.Last(screens));
        }

        [Fact]
        public void NetworkGoes_AfterALogOutAndIn_OneNoticeShows_AndIsDismissed()
        {
            using var device = new HostRun("registered");
            device.Send("type passwordTextField MockPassw0rd!", "tap loginButton");
            device.WaitFor("== DashboardActivity");
            // The network is dropped only after a log-out and a fresh log-in, so the test expects
            // a single notice in that state.
            device.LogOutAndIn("MockPassw0rd!");

            device.Send("network off");
            var notice = device.WaitFor("-- dialog: No internet connection");
            device.Send("dialog Dismiss", "network on");

            Assert.Contains("== DashboardActivity", notice);
            var last = HostRun.Last(device.Finish());
            Assert.StartsWith("network on", last);
            Assert.DoesNotContain("-- dialog:", last);
        }

        [Fact]
        public void NewPushToken_ReachesTheServer_ForTheDeviceRegisteredAtLogIn()
        {
            using var server = new HostRun.ServerRun();
            using var device = new HostRun(server: server);
            device.Register(server, "j36@example.com");
            device.LogOutAndIn();
            // The capture group is the device id; it is reused so the token update is matched for
            // the same device.
            var registered = server.WaitFor(@"device (\w+) \(.*\) registered for identity \w+");

            device.Send("token");
            var token = server.WaitFor($@"device {registered} of identity \w+ updated: push token (\S+)");

            // Expects a token with word characters or hyphens on each side of a colon, where the
            // part after the colon begins with APA91b.
            Assert.Matches(new Regex(@"^[\w-]+:APA91b[\w-]+$"), token);
        }
    }
}
