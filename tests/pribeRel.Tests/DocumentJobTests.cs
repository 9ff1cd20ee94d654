/*
 * Drives the host app in its own process against a freshly started local identity server, and has
 * it add each kind of identity document from the dashboard: typed by hand, scanned, or read
 * through OCR review. Each test checks both the device's screens and the server's log. Every test
 * starts its own ServerRun and registers a new device through DocumentJobs.Registered, so tests
 * share no state, and the using declarations kill both processes at the end. Inputs are queued
 * with Send and read in order. A WaitFor on either side consumes output up to its match, so each
 * later wait only sees output printed after the previous one.
 */
using Xunit;

namespace pribeRel.Tests
{
    /// <summary>
    /// The identity document jobs against the identity-server stand-in: a new user (Alex Citizen, born
    /// 1 January 1990) registered to the dashboard adds a document. The classes run in parallel; their tests one by one.
    /// </summary>
    public static class DocumentJobs
    {
        /// <summary>The passport's machine-readable lines for Alex Citizen, born 1990-01-01 (check digits included).</summary>
        public const string PassportMrz = "P<AUSCITIZEN<<ALEX<<<<<<<<<<<<<<<<<<<<<<<<<<|PA12345673AUS9001011M3001019<<<<<<<<<<<<<<00";

        /// <summary>A device registered against a server of its own, on the dashboard.</summary>
        public static HostRun Registered(HostRun.ServerRun server, string email)
        {
            // With a server given, the device runs in the Efix environment, pointed at that
            // server's port and trusting its certificate, and it gets a new temporary home folder
            // of its own.
            var device = new HostRun(server: server);
            // Register returns only once the dashboard is shown, so callers start from the
            // dashboard; the caller owns the returned device and must dispose it.
            device.Register(server, email);
            return device;
        }
    }

    /// <summary>
    /// Each test opens its own server on a port found free at start-up and its own device folder,
    /// so classes running at the same time share no server or device.
    /// </summary>
    public class PassportJobTests
    {
        [Fact]
        public void AScannedPassport_ReviewedAndSubmitted_IsVerified()
        {
            // Declared first, so it is disposed last, after the device; disposing kills the server
            // process and deletes its trust file.
            using var server = new HostRun.ServerRun();
            using var device = DocumentJobs.Registered(server, "passport.scan@example.com");

            // All three lines are queued on the device's input at once; the scan line hands the
            // passport MRZ constant to the app's scanner.
            device.Send("tap DashboardDocumentLayout", "tap startButton", "scan " + DocumentJobs.PassportMrz);
            // Waiting on the gender value makes sure the review screen has been printed; the
            // returned text holds every screen since registration, which the date assertion below
            // also searches.
            var review = device.WaitFor("OCRReview_Value \"Male\"");
            // Sent only after the wait, so the review screen is on record before the form is
            // submitted.
            device.Send("check ConsentCheckbox", "tap button_submit");

            // The birth date read from the scan must be shown on the review as 01/01/1990.
            Assert.Contains("OCRReview_Value \"01/01/1990\"", review);
            // The pattern has no group, so the whole match is returned and not used; the call
            // throws if the server prints no such line within 90 seconds.
            server.WaitFor(@"passport \w+ verified");
            // Register already consumed the first dashboard marker, so this wait needs a new
            // dashboard printed after the submission, and that dashboard must show the Standard
            // strength.
            Assert.Contains("Your identity strength is Standard", device.WaitFor("== DashboardActivity"));
        }

        [Fact]
        public void APassportEnteredByHand_IsVerified()
        {
            using var server = new HostRun.ServerRun();
            using var device = DocumentJobs.Registered(server, "passport.manual@example.com");

            // The manual path skips the scanner: every field, the birth date and the gender are
            // filled from typed lines.
            device.Send("tap DashboardDocumentLayout", "tap enterManuallyButton", "type documentNumber PA7654321", "type givenName Alex",
                "type familyName Citizen", "date dateOfBirth 1990-01-01", "check gender Male");
            // The checked gender box is the last field filled, so waiting for it means the whole
            // form has been printed.
            var form = device.WaitFor("gender [x] \"Male\"");
            device.Send("check consent", "tap next_button");

            // Shows that the manual path opened the passport details form and not the scan review.
            Assert.Contains("== CapturePassportDetailsActivity", form);
            server.WaitFor(@"passport \w+ verified");
            Assert.Contains("Your identity strength is Standard", device.WaitFor("== DashboardActivity"));
        }
    }

    public class CardJobTests
    {
        [Fact]
        public void ADriverLicenceEnteredByHand_WithItsState_IsVerified()
        {
            using var server = new HostRun.ServerRun();
            using var device = DocumentJobs.Registered(server, "licence@example.com");

            // The whole licence form, submit included, goes in one Send; the test only waits
            // afterwards.
            device.Send("tap DashboardDocumentLayout#2", "tap enterManuallyButton", "type dlInput 12345678", "type givenNameInput Alex",
                "type familyNameInput Citizen", "date dobInput 1990-01-01", "choose stateList NSW", "check consentCheckBox", "tap nextButton");

            // The returned text covers every screen since registration, so it must show the chosen
            // state NSW in text1.
            Assert.Contains("text1 \"NSW\"", device.WaitFor("consentCheckBox [x]"));
            server.WaitFor(@"driver licence \w+ verified");
            Assert.Contains("Your identity strength is Standard", device.WaitFor("== DashboardActivity"));
        }

        [Fact]
        public void ADriverLicenceScannedOnAVirtualDevice_ThroughTheOCRMock_IsReviewedAndVerified()
        {
            using var server = new HostRun.ServerRun();
            // Built without DocumentJobs.Registered because the virtual-device flag must be set
            // when the process starts, where it sets PRIBEREL_DEVICE_TYPE to Virtual.
            using var device = new HostRun(server: server, virtualDevice: true);
            device.Register(server, "licence.emulator@example.com");

            // No licence details are typed: button_action starts the capture, and the review
            // values checked below come from the OCR path of the virtual device.
            device.Send("tap DashboardDocumentLayout#2", "tap startButton", "tap button_action");
            // The unchecked consent box marks the review screen before anything is submitted.
            var review = device.WaitFor("ConsentCheckbox [ ]");
            device.Send("check ConsentCheckbox", "tap button_submit");

            // Both the licence number and the state must appear on the review even though neither
            // was typed.
            Assert.Contains("OCRReview_Value \"12345678\"", review);
            Assert.Contains("OCRReview_Value \"NSW\"", review);
            server.WaitFor(@"driver licence \w+ verified");
            Assert.Contains("Your identity strength is Standard", device.WaitFor("== DashboardActivity"));
        }

        [Fact]
        public void AMedicareCardEnteredByHand_WithColourIrnAndTwoNameLines_IsVerified()
        {
            using var server = new HostRun.ServerRun();
            using var device = DocumentJobs.Registered(server, "medicare@example.com");

            // Three separate name fields are filled in turn, and the expiry is entered as a full
            // date.
            device.Send("tap DashboardDocumentLayout#4", "tap enterManuallyButton", "type TextField 2123456701", "choose colour Green",
                "choose irnSpinner 1", "type TextField#2 ALEX CITIZEN", "tap input_image", "type TextField#3 ALEX J CITIZEN",
                "date expiry_date 2029-11-01", "date date_of_birth 1990-01-01", "check consent");
            var form = device.WaitFor("consent [x]");
            device.Send("tap next_button");

            // The third name line must keep its middle initial as typed.
            Assert.Contains("TextField [field] \"ALEX J CITIZEN\"", form);
            // An expiry entered as 2029-11-01 must be shown with month and year only, as 11/2029.
            Assert.Contains("expiry_date [field] \"11/2029\"", form);
            server.WaitFor(@"Medicare card \w+ verified");
            Assert.Contains("Your identity strength is Standard", device.WaitFor("== DashboardActivity"));
        }
    }

    public class CertificateJobTests
    {
        [Fact]
        public void ABirthCertificate_WithTheRegistrationDateItsStateAsksFor_IsVerified()
        {
            using var server = new HostRun.ServerRun();
            using var device = DocumentJobs.Registered(server, "birth@example.com");

            // The state is chosen and its text awaited before anything else is typed, because the
            // field checked next depends on the state.
            device.Send("tap DashboardDocumentLayout#3", "choose state QLD");
            // After QLD is chosen, the form must show an empty field hinted "Enter registration
            // date".
            Assert.Contains("TextField [field] \"\" hint \"Enter registration date\"", device.WaitFor("text1 \"QLD\""));
            device.Send("type TextField 12345/1990", "date TextField#2 1990-02-01", "type GivenNameTextField Alex",
                "type FamilyNameTextField Citizen", "date DOBTextField 1990-01-01", "check ConsentCheckbox", "tap button_action");

            server.WaitFor(@"birth certificate \w+ verified");
            Assert.Contains("Your identity strength is Standard", device.WaitFor("== DashboardActivity"));
        }

        [Fact]
        public void AnImmiCard_IsVerified()
        {
            using var server = new HostRun.ServerRun();
            using var device = DocumentJobs.Registered(server, "immicard@example.com");

            // Unlike the passport and licence, this form needs no enterManuallyButton tap; its
            // fields are typed straight away.
            device.Send("tap DashboardDocumentLayout#6", "type TextField ABC123456", "type enter_manually_given_name_value Alex",
                "type enter_manually_family_name_value Citizen", "date enter_manually_date_of_birth_value 1990-01-01",
                "check enter_manually_confirmation", "tap button_submit");

            server.WaitFor(@"ImmiCard \w+ verified");
            Assert.Contains("Your identity strength is Standard", device.WaitFor("== DashboardActivity"));
        }
    }

    public class ImmigrationDocumentJobTests
    {
        [Fact]
        public void AVisa_ByItsForeignPassport_IsVerified()
        {
            using var server = new HostRun.ServerRun();
            using var device = DocumentJobs.Registered(server, "visa@example.com");

            // The visa is entered by its number, with a given name, family name and birth date
            // that match the registered identity.
            device.Send("tap DashboardDocumentLayout#5", "type enter_manually_australian_visa_number_value N1234567",
                "type enter_manually_given_name_value Alex", "type enter_manually_family_name_value Citizen",
                "date enter_manually_date_of_birth_value 1990-01-01", "check enter_manually_confirmation", "tap button_submit");

            server.WaitFor(@"visa \w+ verified");
            Assert.Contains("Your identity strength is Standard", device.WaitFor("== DashboardActivity"));
        }

        [Fact]
        public void ACitizenshipCertificate_IsVerified()
        {
            using var server = new HostRun.ServerRun();
            using var device = DocumentJobs.Registered(server, "citizenship@example.com");

            // The acquisition date 2005-01-26 goes in through the date command, like the birth
            // date.
            device.Send("tap DashboardDocumentLayout#7", "type TextField ACC123456", "date enter_manually_acquisition_date_value 2005-01-26",
                "type enter_manually_given_name_value Alex", "type enter_manually_family_name_value Citizen",
                "date enter_manually_date_of_birth_value 1990-01-01", "check enter_manually_confirmation", "tap button_submit");

            server.WaitFor(@"citizenship certificate \w+ verified");
            Assert.Contains("Your identity strength is Standard", device.WaitFor("== DashboardActivity"));
        }
    }

    /// <summary>
    /// Covers documents that don't match the registered identity: a licence in another family name
    /// left pending until a marriage certificate links the two names, and an ImmiCard refused for
    /// its birth date.
    /// </summary>
    public class NameLinkingJobTests
    {
        /// <summary>
        /// This is the plain licence entry with only the family name changed; with Smith in place
        /// of the registered Citizen, the licence ends up pending.
        /// </summary>
        private static void SubmitLicenceInTheName(HostRun device, string familyName)
        {
            device.Send("tap DashboardDocumentLayout#2", "tap enterManuallyButton", "type dlInput 12345678", "type givenNameInput Alex",
                "type familyNameInput " + familyName, "date dobInput 1990-01-01", "choose stateList NSW", "check consentCheckBox", "tap nextButton");
        }

        [Fact]
        public void ALicenceInAMarriedName_Cancelled_ThenSavedForLater_IsLinkedWithAMarriageCertificateOnceCorrected()
        {
            using var server = new HostRun.ServerRun();
            using var device = DocumentJobs.Registered(server, "linking@example.com");

            // cancelled: the licence must be verified again
            SubmitLicenceInTheName(device, "Smith");
            // The dashboard's pending label marks a licence awaiting confirmation of the name.
            device.WaitFor("\"Pending, confirm your name\"");
            // Opens the pending item, cancels the linking and confirms the alert.
            device.Send("tap DashboardDocumentLayout", "tap btnCancel", "tap AlertComponentActivity_Next");
            server.WaitFor(@"linking process \w+ cancelled");
            // The returned text runs from the cancellation up to the moment of the call, so no
            // pending label may remain anywhere in it.
            Assert.DoesNotContain("Pending, confirm your name", device.WaitFor("== DashboardActivity"));

            // saved for later, then resumed from the dashboard after a log-in
            SubmitLicenceInTheName(device, "Smith");
            device.WaitFor("\"Pending, confirm your name\"");
            device.Send("tap DashboardDocumentLayout");
            // btnCancel marks the linking intro, whose description must name the licence holder,
            // Alex Smith.
            var intro = device.WaitFor("btnCancel");
            Assert.Contains("description \"Alex Smith\"", intro);
            // Saving for later keeps the item pending, and that label is awaited before the
            // log-out.
            device.Send("tap btnSaveForLater", "tap AlertComponentActivity_Next");
            device.WaitFor("\"Pending, confirm your name\"");
            // The pending state must survive a full log-out and a log-in with the password.
            device.LogOutAndIn();
            device.WaitFor("\"Pending, confirm your name\"");
            // Two taps from the dashboard lead on to the marriage certificate form, which is
            // awaited next.
            device.Send("tap DashboardDocumentLayout", "tap DashboardDocumentLayout");
            device.WaitFor("== CaptureMarriageCertificateDetailsActivity");
            // The certificate is entered with Alex Nobody as the first person and Jordan Smith as
            // the second, with the first person listed selected.
            device.Send("choose drpState NSW", "type txtGivenName Alex", "type txtFamilyName Nobody", "type txtGivenName2 Jordan",
                "type txtFamilyName2 Smith", "choose rbgNameSelector First person listed", "type txtRegistrationNumber 1234/2015",
                "date etDateOfEvent 2015-06-01", "check RelationshipRecordCertificateConsent", "tap btnNextSave");

            // refused: the previous name isn't the identity's; the form stays, with the server's message
            server.WaitFor(@"marriage certificate \w+ not verified");
            // Last keeps only the text after the final input prompt, so the assertions see the
            // screen that follows the btnNextSave tap, opening with that echoed tap.
            var refused = HostRun.Last(device.WaitFor("pageErrorLabel"));
            Assert.StartsWith("tap btnNextSave\n== CaptureMarriageCertificateDetailsActivity", refused);
            Assert.Contains("the certificate does not link the two names", refused);

            // Only the family name is corrected, and the consent box is checked again before the
            // form is resubmitted.
            device.Send("type txtFamilyName Citizen", "check RelationshipRecordCertificateConsent", "tap btnNextSave");
            // A single server line confirms both the link between Alex Citizen and Alex Smith and
            // the licence's verification.
            server.WaitFor(@"marriage certificate \w+ links Alex Citizen and Alex Smith: driver licence \w+ verified");
            var dashboard = device.WaitFor("Your identity strength is Standard");
            // Only the last screen is checked, because earlier screens in the returned text still
            // carry the pending label.
            Assert.DoesNotContain("Pending, confirm your name", HostRun.Last(dashboard));
        }

        [Fact]
        public void ARefusedDocument_ShowsTheServersMessageOnTheForm_AndIsVerifiedOnceCorrected()
        {
            using var server = new HostRun.ServerRun();
            using var device = DocumentJobs.Registered(server, "refused@example.com");

            // Every field matches the identity except the birth date, which is 1985-01-01 against
            // the registered 1990-01-01.
            device.Send("tap DashboardDocumentLayout#6", "type TextField ABC123456", "type enter_manually_given_name_value Alex",
                "type enter_manually_family_name_value Citizen", "date enter_manually_date_of_birth_value 1985-01-01",
                "check enter_manually_confirmation", "tap button_submit");
            // The server's read position moves past this line, so the verified wait after the
            // correction needs a later line.
            server.WaitFor(@"ImmiCard \w+ not verified");

            // The form's last screen must carry both the refusal title and the server's reason.
            var refused = HostRun.Last(device.WaitFor("pageErrorLabel"));
            Assert.StartsWith("tap button_submit\n== CaptureImmiCardDetailsActivity", refused);
            Assert.Contains("We couldn't verify your ImmiCard", refused);
            Assert.Contains("the date of birth is not the identity's", refused);

            // Only the birth date and the confirmation are entered again; the other fields are not
            // retyped.
            device.Send("date enter_manually_date_of_birth_value 1990-01-01", "check enter_manually_confirmation", "tap button_submit");
            server.WaitFor(@"ImmiCard \w+ verified");
            Assert.Contains("Your identity strength is Standard", device.WaitFor("== DashboardActivity"));
        }
    }
}
