/*
 * Runs facial verification end to end after a scanned passport. CaptureFace registers a user, has
 * the passport verified, starts the face capture from the dashboard banner and feeds a liveness
 * result, leaving the review screen for the test to submit. One test expects a verified face with
 * the server's strength, and another expects two mismatches followed by a too-many-attempts code.
 * A unit test checks that RulesEngine picks something other than facial verification when the
 * process has no current resource.
 */
using pribeRel.Business;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Services.Uri.Droid;
using Xunit;

namespace pribeRel.Tests
{
    /// <summary>The facial verification against the identity-server stand-in, after a verified passport.</summary>
    public class FacialJobTests
    {
        /// <summary>
        /// The same passport MRZ sent as a scan line, here with its two lines separated by a space.
        /// </summary>
        private const string Passport = "scan P<AUSCITIZEN<<ALEX<<<<<<<<<<<<<<<<<<<<<<<<<< PA12345673AUS9001011M3001019<<<<<<<<<<<<<<00";

        /// <summary>A new user with a verified passport, from the dashboard's banner to the review of a captured face.</summary>
        private static void CaptureFace(HostRun device, HostRun.ServerRun server, string email, string liveness)
        {
            device.Register(server, email);
            device.Send("tap DashboardDocumentLayout", "tap startButton", Passport, "check ConsentCheckbox", "tap button_submit");
            // The banner text asking to verify the photo appears once the passport is verified.
            device.WaitFor("Verify your photo");
            device.Send("tap DashboardBannerView", "check ConsentCheckbox", "tap Start_Button");
            device.WaitFor("== IProovCaptureActivity");
            // The liveness line decides the capture result: pass in the verified test, other in
            // the mismatch test.
            device.Send("liveness " + liveness);
            device.WaitFor("== FacialVerificationReviewPhotoActivity");
        }

        [Fact]
        public void VerifiedFace_GoesOnToTheDashboard_WithTheStrengthTheServerGives()
        {
            using var server = new HostRun.ServerRun();
            using var device = new HostRun(server: server);
            CaptureFace(device, server, "face.verified@example.com", "pass");

            device.Send("tap Submit_Button");
            device.WaitFor("\"Photo verified\"");
            // The pattern's group captures the strength the server assigns, and WaitFor returns
            // that group.
            var strength = server.WaitFor(@"face of process \w+ verified against its passport: (\w+)");
            device.Send("tap AlertComponentActivity_Next");
            var dashboard = HostRun.Last(device.Finish());

            Assert.Equal("Proofing100", strength);
            Assert.Contains("== DashboardActivity", dashboard);
            Assert.Contains("Your identity strength is Standard", dashboard);
            Assert.DoesNotContain("Verify your photo", dashboard);
        }

        [Fact]
        public void FaceOfAnother_IsNotMatched_ThenTheThirdTimeTooManyAttempts()
        {
            using var server = new HostRun.ServerRun();
            using var device = new HostRun(server: server);
            CaptureFace(device, server, "face.other@example.com", "other");

            // Attempts 1 and 2 must fail with 77002 and restart the capture; attempt 3 must give
            // 45049 instead.
            for (var attempt = 1; attempt <= 3; attempt++)
            {
                device.Send("tap Submit_Button");
                var alert = device.WaitFor("AlertComponentActivity_Next");
                if (attempt < 3)
                {
                    Assert.Contains("AlertComponentActivity_Code \"77002 (422)\"", alert);
                    // Dismissing the alert, consenting again and restarting the capture leads back
                    // to the review screen for the next attempt.
                    device.Send("tap AlertComponentActivity_Next", "check ConsentCheckbox", "tap Start_Button");
                    device.WaitFor("== IProovCaptureActivity");
                    device.Send("liveness other");
                    device.WaitFor("== FacialVerificationReviewPhotoActivity");
                }
                else
                {
                    Assert.Contains("AlertComponentActivity_Code \"45049 (422)\"", alert);
                }
            }

            device.Send("tap AlertComponentActivity_Next");
            // The dashboard after the third attempt no longer offers photo verification.
            var dashboard = HostRun.Last(device.Finish());
            Assert.Contains("== DashboardActivity", dashboard);
            Assert.DoesNotContain("Verify your photo", dashboard);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("")]
        public void NoCurrentResource_IsNoDocumentJustSubmitted(string currentResource)
        {
            // Both null and empty CurrentResource are tried while everything else points to facial
            // verification: a success state, a facialVerification link, the FvsPassport capability
            // and a camera.
            var process = new Process { ProcessId = "42", ProcessState = ProcessState.Success, CurrentResource = currentResource };
            ((System.Collections.Generic.List<ResourceLink>)process.CurrentLinks).Add(new ResourceLink("/api/v1/poi/42/facialVerification", "post", AuthenticationType.Credential, TargetType.Api));
            var information = new ProcessInformation(process, AuthenticationState.AuthenticatedPasswordAndKeystore,
                new[] { Capability.FvsPassport }, null, false, new[] { DeviceCapability.Camera });

            // FindNextState must pick some state other than FacialVerification.
            Assert.NotEqual(BusinessState.FacialVerification, new RulesEngine(new UriService()).FindNextState(information));
        }
    }
}
