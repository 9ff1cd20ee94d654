/*
 * Runs registered-user journeys on the host example in the Mock registered test cases and checks
 * the screens the inputs produce. Most tests go through the private Run, which puts the two LogIn
 * lines first and checks that screens[2] is the dashboard. The job's own lines therefore start at
 * index 3. Tests that skip the password log-in go to JobTests.Run directly. So does the one that
 * watches the device's log files while it keeps running, which drives HostRun itself.
 */
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace pribeRel.Tests
{
    /// <summary>
    /// The jobs of a registered user on the host example, in the Mock environment's registered test cases: the input lines
    /// (log-in first, where the job needs the dashboard), then the screens they decide on.
    /// </summary>
    public class JobTestsRegistered
    {
        /// <summary>
        /// This is the password the Mock registered cases accept; screens[0] is the log-in screen,
        /// screens[1] follows the typing and screens[2] follows the tap.
        /// </summary>
        private static readonly string[] LogIn = { "type passwordTextField MockPassw0rd!", "tap loginButton" };

        [Fact]
        public void ASystemMessageThatIsNoOutage_IsShownOnTheDashboard_AndDismissed()
        {
            var screens = Run("system_message_registered", "tap btn_close_alert");

            Assert.Contains("tv_alert_text \"Some services may be slow on Saturday while we do maintenance.\"", screens[2]);
            Assert.StartsWith("== DashboardActivity", screens[3]);
            Assert.DoesNotContain("tv_alert_text", screens[3]);
        }

        [Fact]
        public void ForgottenPassword_AsksThenGoesToTheWelcomeScreen()
        {
            var screens = JobTests.Run("registered", "tap forgotPassword", "tap AlertComponentActivity_Previous");

            Assert.Contains("AlertComponentActivity_Title \"I forgot my password\"", screens[1]);
            Assert.Contains("AlertComponentActivity_Previous [button] \"Setup pribeRel again\"", screens[1]);
            Assert.StartsWith("== AccountSetupActivity", screens[2]);
        }

        [Fact]
        public void About_ShowsTheVersion_AndSendsItsLinksToTheBrowser()
        {
            var screens = Run("registered", "tap AboutTabButton",
                "tap ActionTableBaseViewCell_Root#2", "tap ActionTableBaseViewCell_Root#6", "tap ActionTableBaseViewCell_Root#8", "tap ActionTableBaseViewCell_Root#10");

            Assert.Contains("ActionTableBaseViewCell_Title \"Version\"\n      action_table_cell_description \"1.8.0\"", screens[3]);
            // The trailing newline pins this to the bare site address, so a longer link such as
            // the supportedservices one cannot satisfy it.
            Assert.Contains("android.intent.action.VIEW https://www.identity-portal.example/\n", screens[4]);
            Assert.Contains("android.intent.action.VIEW https://www.identity-portal.example/supportedservices", screens[5]);
            Assert.Contains("android.intent.action.VIEW https://www.identity-portal.example/feedback", screens[6]);
            Assert.Contains("android.intent.action.VIEW https://www.identity-portal.example/help", screens[7]);
        }

        [Fact]
        public void Settings_KeepTheBiometricsSwitch_AndOpenTermsPrivacyAndNotifications()
        {
            var screens = JobTests.Run(new HostRun("registered", biometrics: true), new[] { "finger yes", "tap SettingsTabButton",
                "check ActionTableSwitchViewCell_Switch", "back", "tap SettingsTabButton",
                "tap ActionTableBaseViewCell_Root#7", "tap ActionTableBaseViewCell_Root#9", "tap ActionTableBaseViewCell_Root#11" });

            Assert.Contains("ActionTableSwitchViewCell_Switch [x]", screens[2]);
            Assert.StartsWith("== DashboardActivity", screens[4]);
            Assert.Contains("ActionTableSwitchViewCell_Switch [ ]", screens[5]);
            Assert.Contains("-> sent to another app: android.settings.APP_NOTIFICATION_SETTINGS", screens[6]);
            Assert.Contains("android.intent.action.VIEW https://www.identity-app.example/terms", screens[7]);
            Assert.Contains("android.intent.action.VIEW https://www.identity-app.example/privacy", screens[8]);
        }

        [Fact]
        public void LogOut_AsksShowsTheNotice_AndLogsInAgain()
        {
            var screens = Run("registered", new[] { "tap SettingsTabButton", "tap ActionTableBaseViewCell_Root#16", "tap AlertComponentActivity_Next",
                "tap AlertComponentActivity_Next", "tap loginButton" }.Concat(LogIn).ToArray());

            Assert.Contains("AlertComponentActivity_Description \"Are you sure you want to logout?\"", screens[4]);
            Assert.Contains("AlertComponentActivity_Next [button] \"Login\"", screens[5]);
            Assert.StartsWith("== LoginActivity", screens[6]);
            Assert.StartsWith("== AuthenticateActivity", screens[7]);
            Assert.Contains("GreetingText \"Hi Alex!\"", screens[9]);
        }

        [Fact]
        public void ResetTheApp_AsksThenLeavesTheWelcomeScreenOfANewUser()
        {
            var screens = Run("registered", "tap SettingsTabButton", "tap ActionTableBaseViewCell_Root#10", "tap AlertComponentActivity_Next");

            Assert.StartsWith("== AuthenticateActivity", screens[0]);
            Assert.Contains("AlertComponentActivity_Title \"Reset your app\"", screens[4]);
            // the registered device started at the log-in: with its data gone it is a new user's
            Assert.StartsWith("== AccountSetupActivity", screens[5]);
        }

        [Fact]
        public void TheTutorialPagesToDone_ItsHelpAndTheDashboardsLinksOpenTheBrowser()
        {
            var screens = Run("registered", "tap ActionTableBaseViewCell_Root", "swipe _3_tutorial_viewPager", "swipe _3_tutorial_viewPager",
                "tap moreHelp", "tap nextButton", "tap ActionTableBaseViewCell_Root#3");

            Assert.Contains("titleLabel \"Choose pribeRel\"", screens[3]);
            Assert.DoesNotContain("nextButton", screens[3]);
            Assert.Contains("titleLabel \"Open the app\"", screens[4]);
            Assert.Contains("titleLabel \"Accept the request\"", screens[5]);
            Assert.Contains("nextButton [button] \"Done\"", screens[5]);
            Assert.Contains("-> sent to another app: android.intent.action.VIEW https://www.help-portal.example/help", screens[6]);
            Assert.StartsWith("== DashboardActivity", screens[7]);
            Assert.Contains("android.intent.action.VIEW https://www.priberel.gov.au/supportedservices", screens[8]);
        }

        [Fact]
        public void ADeadEndShipsTheLogToTheServer()
        {
            using var device = new HostRun("connection_lost");
            device.WaitFor("== AuthenticateActivity");
            device.Send(LogIn);

            // WaitFor returns every screen since the log-in screen, and Last keeps only the one
            // after the final input, so the dead end must be what the log-in led to.
            Assert.Contains("\n== DeadEndActivity", HostRun.Last(device.WaitFor("errorCode \"Error code: NWK000003\"")));
            // the dead end registered this session as crashed; once its log is shipped (and the mock answered) it no longer is
            var logs = Path.Combine(device.Home, ".local/share/pribeRel-device/data/files/Logs");
            // Polls at most 150 times at 200 ms, about 30 seconds, until crashed-sessions.txt is
            // empty; if it never empties, the Equal below reports what is left.
            for (var wait = 0; wait < 150 && File.ReadAllText(Path.Combine(logs, "crashed-sessions.txt")) != ""; wait++)
                Thread.Sleep(200);
            Assert.Equal("", File.ReadAllText(Path.Combine(logs, "crashed-sessions.txt")));
            // The request may be logged in any of the log-*.txt files, so all of them are read
            // together.
            Assert.Contains("API request post /api/v1/logs", string.Concat(Directory.GetFiles(logs, "log-*.txt").Select(File.ReadAllText)));
        }

        /// <summary>Logs in, then runs the input lines; the screens as <see cref="JobTests.Run"/> gives them ([2]: the dashboard).</summary>
        private static string[] Run(string testCase, params string[] lines)
        {
            var screens = JobTests.Run(testCase, LogIn.Concat(lines).ToArray());
            Assert.StartsWith("== DashboardActivity", screens[2]);
            return screens;
        }
    }
}
