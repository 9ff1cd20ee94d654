/*
 * Drives the driver licence scan intro screen and wires its controls to the
 * IDriverLicenceOCRIntroStep callbacks. It sets up one help overlay page, the title, image, name
 * and description labels, a back button, a scan command, a scan button and an enter-manually
 * button. It also exposes scanned licence fields by looking them up by key in the CardData
 * inherited from OCRResponseViewModel.
 */
namespace pribeRel.Presentation.Contract.Steps.DriverLicence
{
    using System.Linq;
    using Controls;
    using HelpOverlay;

    public class DriverLicenceOCRIntroViewModel : OCRResponseViewModel
    {
        public readonly string ScanButtonLabel = "Scan my licence";
        /// <summary>
        /// Used as the description label text; the help overlay repeats the same sentence as a
        /// literal.
        /// </summary>
        public readonly string Description = "Hold the front of your licence in the frame to scan your details";

        public override string ScreenName => "Driver licence intro screen";

        protected override string StepName => "document.proveyouridentity";

        public override LabelControl DocumentTitleLabel { get; }
        public override IconButtonControl BackButton { get; }
        public override ResourceImageControl DocumentImage { get; }
        public override LabelControl NameLabel { get; }
        public override LabelControl DescriptionLabel { get; }
        public CommandControl PerformScan { get; }
        public override LabelledButtonControl ScanButton { get; }
        public override LabelledButtonControl EnterManuallyButton { get; }

        /// <summary>
        /// Each field property searches CardData again on every read and returns the value of the
        /// first entry with a matching key, or null when no entry has that key. Example: an entry
        /// with Key "State" and Value "NSW" gives State "NSW", and with no "MiddleName" entry,
        /// MiddleName is null.
        /// </summary>
        public string LicenceNumber => CardData
            .FirstOrDefault(m => m.Key == "LicenceNumber")
            ?.Value;

        public string FirstName => CardData
            .FirstOrDefault(m => m.Key == "FirstName")
            ?.Value;

        public string MiddleName => CardData
            .FirstOrDefault(m => m.Key == "MiddleName")
            ?.Value;

        public string LastName => CardData
            .FirstOrDefault(m => m.Key == "LastName")
            ?.Value;

        public string DOB => CardData
            .FirstOrDefault(m => m.Key == "DOB")
            ?.Value;

        public string State => CardData
            .FirstOrDefault(m => m.Key == "State")
            ?.Value;

        public string CardType => CardData
            .FirstOrDefault(m => m.Key == "CardType")
            ?.Value;

        /// <summary>
        /// Returns true unconditionally.
        /// </summary>
        public override bool IsValid()
        {
            return true;
        }

        public DriverLicenceOCRIntroViewModel(
            INavigationMediator navigationMediator,
            IDriverLicenceOCRIntroStep step) : base(navigationMediator)
        {
            // Pages, inherited from the base, gets a single overlay page built with the shared
            // LocatorIdPrefix.
            Pages = new[]
            {
                new HelpOverlayModel("OCR_illustration_driverlicence", "Driver licence",
                    "Hold the front of your licence in the frame to scan your details", LocatorIdPrefix)
            };

            DocumentTitleLabel = new LabelControl("Prove your identity", CreateLocatorIdentifier("title"));
            // Back is wired to the step's asynchronous previous callback.
            BackButton = new IconButtonControl(
                navigationMediator, step.OnPreviousAsync, ButtonIconType.BackIcon,
                CreateLocatorIdentifier("back"), "Back", "Returns back");
            DocumentImage = new ResourceImageControl(
                CreateLocatorIdentifier("documentimage"), "Driver licence intro screen");
            NameLabel = new LabelControl("Driver licence", CreateLocatorIdentifier("documentname"));
            DescriptionLabel = new LabelControl(Description, CreateLocatorIdentifier("description"));
            // PerformScan wraps step.OnPerformScan as a command, separate from ScanButton.
            PerformScan = new CommandControl(navigationMediator, step.OnPerformScan);

            ScanButton = new LabelledButtonControl(navigationMediator,
                () => { },
                ScanButtonLabel,
                CreateLocatorIdentifier("scan"),
                "Scans details from driver licence");

            // Offers a path that skips scanning and reaches step.OnEnterManually.
            EnterManuallyButton = new LabelledButtonControl(navigationMediator,
                step.OnEnterManually,
                "Enter my details",
                CreateLocatorIdentifier("entermydetails"),
                "Enter details manually");
        }
    }
}
