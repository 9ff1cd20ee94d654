using Xunit;

namespace pribeRel.Tests
{
    /// <summary>
    /// The jobs that need the identity server: the identity-server stand-in and the app on the host example against it,
    /// each in its own process; the input lines and the operator's commands, then the screens and server lines they decide on.
    /// </summary>
    public class JobTestsServer
    {
        [Fact]
        public void ARenewalAskedForIssuesANewCertificate_WhichTheNextLogInUses()
        {
            using var server = new HostRun.ServerRun();
            using var device = new HostRun(server: server);
            device.Register(server, "renew@example.com");
            // The identity's name is taken from the server's output, and the later waits are
            // matched against it.
            var identity = server.WaitFor(@"verified: identity (\w+)");
            device.LogOutAndIn();
            var old = server.WaitFor(@"identity \w+ logged in with credential (\w+)");
            // Renewal is asked for only after the server has recorded this device for the
            // identity.
            server.WaitFor("device .* registered for identity " + identity);

            server.Command("renew " + identity);

            // The new credential must name the old one it renews. The old one must be revoked
            // before the next log-in, which must then use the new one.
            var renewed = server.WaitFor(@"credential (\w+) issued to identity \w+, renewing " + old);
            server.WaitFor($"credential {old} revoked");
            device.LogOutAndIn();
            Assert.Equal(renewed, server.WaitFor(@"identity \w+ logged in with credential (\w+)"));
        }
    }
}
