using System;
using pribeRel.Host;
using Xunit;

namespace pribeRel.Tests
{
    /// <summary>
    /// The jobs as the host example plays them: the Android app started on the stand-in device, in the Mock environment.
    /// The device is one per process, so its journeys are one test.
    /// </summary>
    [Collection("server time")]
    public class AppStartTests
    {
        [Fact]
        public void StartShowsTheWelcomeScreen_AndTheExistingUserAlert()
        {
            // Both variables are set before Program.Start so the start runs in the Mock
            // environment on the default test case.
            Environment.SetEnvironmentVariable("PRIBEREL_ENVIRONMENT", "Mock");
            Environment.SetEnvironmentVariable("PRIBEREL_TESTCASE", "default");

            Program.Start();

            var welcome = Program.Screen();
            Assert.StartsWith("== AccountSetupActivity", welcome);
            Assert.Contains("registerButton [button] \"Create a pribeRel\"", welcome);
            Assert.Contains("existingUserButton [button] \"I am an existing user\"", welcome);

            Program.Act("tap existingUserButton");
            // Settle before reading the screen, so Screen returns what the tap led to and not the
            // welcome screen.
            Program.Settle();

            Assert.StartsWith("== AlertComponentActivity", Program.Screen());
        }
    }
}
