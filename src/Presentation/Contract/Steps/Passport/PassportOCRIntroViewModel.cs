/*
 * Passport scan intro screen. It sets fixed text and a single help overlay page, binds back, scan
 * and manual entry to an IPassportOCRIntroStep, and reads scanned passport fields out of CardData
 * by key. IsValid returns true with no checks.
 */
using System;
using System.Linq;

using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Steps.HelpOverlay;

namespace pribeRel.Presentation.Contract.Steps.Passport
{
    public class PassportOCRIntroViewModel : OCRResponseViewModel
    {
        public override bool IsValid()
        {
            return true;
        }

        public string PageHeader { get; }
        public string Title { get; }

        public string Description { get; }

        public string ScanButtontext { get; }

        public override LabelControl DocumentTitleLabel { get; }
        public override IconButtonControl BackButton { get; }
        public override ResourceImageControl DocumentImage { get; }
        public override LabelControl NameLabel { get; }
        public override LabelControl DescriptionLabel { get; }
        public override LabelledButtonControl ScanButton { get; }
        public override LabelledButtonControl EnterManuallyButton { get; }
        public CommandControl PerformScan { get; }

        protected override string StepName => "document.proveyouridentity";

        public override string ScreenName => "Australian Passport intro screen";

        public PassportOCRIntroViewModel(INavigationMediator navigationMediator, IPassportOCRIntroStep step) : base(navigationMediator)
        {
            PageHeader = "Build your identity";
            Title = "Australian passport";
            Description = "Hold your passport's photo page in the frame to scan your details";
            ScanButtontext = "Scan my passport";
            // The overlay page reads Title and Description, so those two must be set before this
            // line.
            Pages = new[]
            {
                new HelpOverlayModel("ocr_illustration_passport", Title, Description, LocatorIdPrefix)
            };

            DocumentTitleLabel = new LabelControl("Prove your identity", CreateLocatorIdentifier("title"));
            BackButton = new IconButtonControl(navigationMediator, step.OnPreviousAsync, ButtonIconType.BackIcon, CreateLocatorIdentifier("back"), "Back", "Returns back");
            DocumentImage = new ResourceImageControl(CreateLocatorIdentifier("documentimage"), "Passport intro screen");
            NameLabel = new LabelControl(Title, CreateLocatorIdentifier("documentname"));
            DescriptionLabel = new LabelControl(Description, CreateLocatorIdentifier("description"));
            // PerformScan is the only control here that is bound to OnPerformScan.
            PerformScan = new CommandControl(navigationMediator, step.OnPerformScan);
            ScanButton = new LabelledButtonControl(navigationMediator, () => { }, "Scan my passport", CreateLocatorIdentifier("scan"), "Scans details from passport");
            EnterManuallyButton = new LabelledButtonControl(navigationMediator, step.OnEnterManually, "Enter my details", CreateLocatorIdentifier("entermydetails"), "Enters details manually");
        }

        /// <summary>
        /// Each field getter searches CardData for its key on every read and returns null when the
        /// key is missing, because of FirstOrDefault and ?.
        /// </summary>
        public string DocumentNumber => CardData.FirstOrDefault(m => m.Key == "DocumentNumber")?.Value;

        public string FirstName => CardData.FirstOrDefault(m => m.Key == "FirstName")?.Value;

        public string LastName => CardData.FirstOrDefault(m => m.Key == "LastName")?.Value;

        public string MiddleName => CardData.FirstOrDefault(m => m.Key == "MiddleName")?.Value;

        /// <summary>
        /// FirstName "Alex" with MiddleName "N/A" gives "Alex", since Trim drops the trailing
        /// space; with MiddleName "Sam" it gives "Alex Sam". A null part shows as empty.
        /// </summary>
        public string GivenName => $"{FirstName} {(MiddleName != "N/A" ? MiddleName : "")}".Trim();

        /// <summary>
        /// Accepts both the "DateofBirth" and "DateOfBirth" keys, and the first matching entry in
        /// CardData wins.
        /// </summary>
        public string DateOfBirth => CardData.FirstOrDefault(m => m.Key == "DateofBirth" || m.Key == "DateOfBirth")?.Value;

        /// <summary>
        /// Gender is read from the "Sex" key.
        /// </summary>
        public string Gender => CardData.FirstOrDefault(m => m.Key == "Sex")?.Value;
    }
}
