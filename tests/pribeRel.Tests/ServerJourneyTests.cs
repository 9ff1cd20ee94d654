using Xunit;

namespace pribeRel.Tests
{
    /// <summary>
    /// The new user's journey as it is run here: the identity-server stand-in on this machine, and the app
    /// on the host example in the Efix environment pointed at it, each in its own process.
    /// </summary>
    public class ServerJourneyTests
    {
        [Fact]
        public void NewUser_GoesFromTheWelcomeScreenToTheDashboard_AgainstTheServer()
        {
            // The server is declared first, so `using var` disposes the device before the server
            // it talks to.
            using var server = new HostRun.ServerRun();
            using var device = new HostRun(server: server);

            // Register drives the whole sign-up against the server using this address.
            device.Register(server, "alex.citizen@example.com");

            Assert.Contains("== DashboardActivity", HostRun.Last(device.Finish()));
        }
    }
}
