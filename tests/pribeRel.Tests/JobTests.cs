/*
 * Drives the host example through new-user and start-up journeys in Mock test cases and checks the
 * screens each input produces. Each test hands an input list to Run, which sends it all at once,
 * closes the input and splits the output into one screen per line. An assertion on screens[n]
 * therefore reads the screen that answered the nth line. ToTerms supplies the shared lead-in from
 * the welcome screen to the terms.
 */
using System.Linq;
using Xunit;

namespace pribeRel.Tests
{
    /// <summary>
    /// The jobs of a new user and of the app's start, each run as a person runs it on the host example in a Mock test case:
    /// the input lines, then the screens they decide on.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Takes the welcome screen to the terms in five lines: register, three swipes through the
        /// onboarding pages, then Start now; after them, screens[5] is the terms screen.
        /// </summary>
        private static readonly string[] ToTerms = { "tap registerButton", "swipe viewPager", "swipe viewPager", "swipe viewPager", "tap nextButton" };

        [Fact]
        public void ForcedUpgrade_UpdateOpensTheStoreLink()
        {
            // There is no log-in here: screens[0] is the start-up dialog, which offers no Not now,
            // and screens[1] follows the tap on its button.
            var screens = Run("upgrade_required", "tap AlertComponentActivity_Next");

            Assert.Contains("AlertComponentActivity_Title \"Update required\"", screens[0]);
            Assert.DoesNotContain("Not now", screens[0]);
            Assert.Contains("-> sent to another app: android.intent.action.VIEW https://play.google.com/store/apps/details?id=au.gov.priberel.mobile", screens[1]);
        }

        [Fact]
        public void OptionalUpgrade_NotNowGoesOnToTheWelcomeScreen()
        {
            var screens = Run("upgrade_optional", "tap AlertComponentActivity_Previous");

            Assert.Contains("AlertComponentActivity_Title \"Update available\"", screens[0]);
            Assert.Contains("AlertComponentActivity_Previous [button] \"Not now\"", screens[0]);
            Assert.StartsWith("== AccountSetupActivity", screens[1]);
            Assert.DoesNotContain("sent to another app", screens[1]);
        }

        [Fact]
        public void ASystemMessageThatIsNoOutage_IsShownOnTheWelcomeScreen_AndDismissed()
        {
            var screens = Run("system_message", "tap btn_close_alert");

            Assert.StartsWith("== AccountSetupActivity", screens[0]);
            Assert.Contains("tv_alert_text \"Some services may be slow on Saturday while we do maintenance.\"", screens[0]);
            Assert.StartsWith("== AccountSetupActivity", screens[1]);
            Assert.DoesNotContain("tv_alert_text", screens[1]);
        }

        [Fact]
        public void Onboarding_PagesToStartNow_AndCloses()
        {
            var screens = Run("default", new[] { "tap registerButton", "tap closeButton" }.Concat(ToTerms).ToArray());

            Assert.Contains("titleLabel \"What is pribeRel?\"", screens[1]);
            Assert.StartsWith("== AccountSetupActivity", screens[2]);
            Assert.Contains("titleLabel \"Login securely\"", screens[6]);
            Assert.Contains("nextButton [button] \"Start now\"", screens[6]);
            Assert.DoesNotContain("Start now", screens[5]);
            Assert.StartsWith("== TermsAndConditionsActivity", screens[7]);
        }

        [Fact]
        public void DecliningTheTermsAsks_ThenGoesBackToWelcome_AcceptingGoesOnToTheEmail()
        {
            var screens = Run("default", ToTerms.Concat(new[] { "tap cancel_button", "tap AlertComponentActivity_Next" })
                .Concat(ToTerms).Concat(new[] { "tap nextButton" }).ToArray());

            Assert.Contains("AlertComponentActivity_Title \"Are you sure?\"", screens[6]);
            Assert.Contains("AlertComponentActivity_Next [button] \"Decline\"", screens[6]);
            Assert.StartsWith("== AccountSetupActivity", screens[7]);
            Assert.StartsWith("== TermsAndConditionsActivity", screens[12]);
            Assert.StartsWith("== CaptureEmailActivity", screens[13]);
        }

        [Fact]
        public void AnInvalidEmailIsRefused_AValidOneGoesOnToTheCode()
        {
            var screens = Run("default", ToTerms.Concat(new[]
            {
                "tap nextButton", "type emailAddress not-an-email", "tap nextButton", "type emailAddress alex@example.com", "tap nextButton"
            }).ToArray());

            Assert.StartsWith("== CaptureEmailActivity", screens[8]);
            Assert.Contains("errorLabel \"This field is invalid\"", screens[8]);
            Assert.StartsWith("== VerifyEmailActivity", screens[10]);
            Assert.Contains("sent to your email alex@example.com", screens[10]);
        }

        [Fact]
        public void MismatchAndWeakPasswordAreRefused_TheBiometricsChoiceIsCarriedToSettings()
        {
            var screens = Run(new HostRun(biometrics: true), ToTerms.Concat(new[]
            {
                "tap nextButton", "type emailAddress alex@example.com", "tap nextButton", "type verificationCode 123456", "tap nextButton",
                "tap nextButton",
                "type passwordET Secret#12345", "type passwordET#2 Secret#54321", "tap nextButton",
                "type passwordET weak", "type passwordET#2 weak", "tap nextButton",
                "type passwordET Secret#12345", "type passwordET#2 Secret#12345", "tap nextButton",
                "type givenNameET Alex", "type familyNameET Citizen", "date dateOfBirthET 1990-01-01", "tap nextButton",
                "tap SettingsTabButton"
            }).ToArray());

            Assert.Contains("nextButton [button] \"Turn on biometric\"", screens[10]);
            Assert.Contains("resetConfirmPasswordError \"Passwords do not match\"", screens[14]);
            Assert.Contains("passwordError \"Password must contain at least 10 characters\"", screens[17]);
            Assert.StartsWith("== CapturePersonalDetailsActivity", screens[20]);
            Assert.StartsWith("== DashboardActivity", screens[24]);
            Assert.Contains("IdentityStrengthTitle \"Your identity strength is Basic\"", screens[24]);
            Assert.Contains("ActionTableBaseViewCell_Title \"Biometric\"\n      ActionTableSwitchViewCell_Switch [x]", screens[25]);
        }

        [Fact]
        public void ACertificatePinningFailure_EndsInUpdateYourApp_WhoseButtonOpensTheStore()
        {
            var screens = Run("certificate_pinning", "tap AlertComponentActivity_Next");

            Assert.Contains("AlertComponentActivity_Title \"Update your app\"", screens[0]);
            Assert.Contains("AlertComponentActivity_Code \"CER000001\"", screens[0]);
            Assert.Contains("-> sent to another app: android.intent.action.VIEW market://details?id=au.gov.priberel", screens[1]);
        }

        /// <summary>
        /// Runs the input lines on a new device in the Mock test case; the screens: [0] the first, [n] the one after the nth line.
        /// </summary>
        internal static string[] Run(string testCase, params string[] lines) => Run(new HostRun(testCase), lines);

        /// <summary>As Run(testCase, lines), on the device given.</summary>
        internal static string[] Run(HostRun started, string[] lines)
        {
            // Run owns the device: it is disposed at the end, which kills the host process if it
            // has not exited.
            using var device = started;
            // Every line is sent before any screen is read; Finish then closes the input and waits
            // up to 180 seconds for the host to exit.
            device.Send(lines);
            var all = device.Finish();
            // Each screen after the first follows a "> " line carrying the input it answers, so
            // the split gives one piece per input plus the first screen.
            var screens = all.Split("\n> ");
            // Three lines must give exactly four screens; a missing or extra screen, or any screen
            // with a line beginning "! ", fails with the whole output as the message.
            Assert.True(screens.Length == lines.Length + 1 && !screens.Any(screen => screen.Contains("\n! ")), all);
            // each but the first begins with the line it answers
            return screens.Select((screen, i) => i == 0 ? screen : screen.Substring(screen.IndexOf('\n') + 1)).ToArray();
        }
    }
}
