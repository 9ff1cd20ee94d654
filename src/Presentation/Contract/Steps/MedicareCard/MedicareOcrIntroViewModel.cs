/*
 * Intro screen for scanning a Medicare card, which also exposes the card fields read from scan
 * results. The main constructor builds the help page, labels and buttons, and routes the back
 * button, the manual-entry button and the PerformScan command to the step. ScanButton receives an
 * empty action. Card fields are looked up by key in CardData each time they are read, and the
 * colour comes from AsfCheck.
 */
using System.Linq;
using pribeRel.Presentation.Contract.Controls;

namespace pribeRel.Presentation.Contract.Steps.MedicareCard
{
    public class MedicareOcrIntroViewModel : OCRResponseViewModel, IViewModel
    {
        /// <summary>
        /// Title and Body feed both the help overlay page and the name and description labels.
        /// </summary>
        public readonly string Title = "Medicare card";
        public readonly string Body = "Hold your card in the frame to scan your details";
        public readonly string ScanButtonLabel = "Scan my card";
        public readonly string ManualButtonLabel = "Enter my details";

        public override bool IsValid()
        {
            return true;
        }
        public override LabelControl DocumentTitleLabel { get; }

        public override IconButtonControl BackButton { get; }

        public override ResourceImageControl DocumentImage { get; }

        public override LabelControl NameLabel { get; }

        public override LabelControl DescriptionLabel { get; }

        public CommandControl PerformScan { get; }

        public override LabelledButtonControl ScanButton { get; }

        public override LabelledButtonControl EnterManuallyButton { get; }

        public override string ScreenName => "Medicare card intro screen";

        protected override string StepName => "document.proveyouridentity";

        /// <summary>
        /// Each accessor scans CardData on every read. The null-conditional chain yields null when
        /// CardData is null or the key is absent.
        /// </summary>
        public string MedicareId => this.CardData?.FirstOrDefault(m => m.Key == "MedicareId")?.Value;

        public string User1 => this.CardData?.FirstOrDefault(m => m.Key == "User 1")?.Value;

        public string User2 => this.CardData?.FirstOrDefault(m => m.Key == "User 2")?.Value;

        public string User3 => this.CardData?.FirstOrDefault(m => m.Key == "User 3")?.Value;

        public string User4 => this.CardData?.FirstOrDefault(m => m.Key == "User 4")?.Value;

        /// <summary>
        /// Only Blue and Yellow cards have their ValidTo value widened to a four-digit year. Any
        /// other colour, including a missing one, returns the raw value.
        /// </summary>
        public string ValidTo
        {
            get
            {
                return ((CardColour == "Blue" || CardColour == "Yellow")
                    ? ConvertYearFormatToYYYYForDate(this.CardData?.FirstOrDefault(m => m.Key == "ValidTo")?.Value, '/')
                    : this.CardData?.FirstOrDefault(m => m.Key == "ValidTo")?.Value);
            }
        }

        /// <summary>
        /// Expects exactly three separator-delimited parts; null, blank input or any other part
        /// count is returned unchanged. Only a two-character last part gets "20" prepended, so
        /// "05/11/24" becomes "05/11/2024" and "05/11/2024" stays as it is.
        /// </summary>
        private string ConvertYearFormatToYYYYForDate( string date, char dateSeparator)
        {
            if( string.IsNullOrWhiteSpace(date))
            {
                return date; }

            string[] dateFieldArray = date.Split(dateSeparator);

            if( dateFieldArray.Length != 3)
            {
                return date;
            }

            string dd = dateFieldArray[0];
            string mm = dateFieldArray[1];
            string yy = dateFieldArray[2];

            if( yy.Length == 2)
            {
                yy = "20" + yy;
            }

            string result = dd + dateSeparator + mm + dateSeparator + yy;

            
            return result;
        }
        /// <summary>
        /// Unlike the other card fields, the colour is read from AsfCheck rather than CardData.
        /// </summary>
        public string CardColour => AsfCheck.FirstOrDefault(m => m.Key == "CardColour")?.Value;

        /// <summary>
        /// The IRN is read from the "User 1" entry, not from a key of its own.
        /// </summary>
        public string IRN => this.CardData?.FirstOrDefault(m => m.Key == "User 1")?.IRN;

        public MedicareOcrIntroViewModel(INavigationMediator navigationMediator, IMedicareOcrIntroStep step)
        : base(navigationMediator)
        {
            Pages = new[]
                    {
                        new HelpOverlay.HelpOverlayModel("ocr_illustration_medicare",  Title, Body, LocatorIdPrefix),
                    };
            DocumentTitleLabel = new LabelControl("Prove your identity", CreateLocatorIdentifier("title"));
            BackButton = new IconButtonControl(navigationMediator, step.OnPreviousAsync, ButtonIconType.BackIcon, CreateLocatorIdentifier("back"), "Back", "Returns back");
            DocumentImage = new ResourceImageControl(ImageControlType.OCRIntroDocumentImage, CreateLocatorIdentifier("documentimage"), "Medicare Card Image");
            NameLabel = new LabelControl(Title, CreateLocatorIdentifier("documentname"));
            DescriptionLabel = new LabelControl(Body, CreateLocatorIdentifier("description"));
            PerformScan = new CommandControl(navigationMediator, () => step.OnPerformScan());
            ScanButton = new LabelledButtonControl(navigationMediator, () => { }, ScanButtonLabel,
                CreateLocatorIdentifier("scan"), "Scans details from card");
            EnterManuallyButton = new LabelledButtonControl(navigationMediator, () => step.OnEnterManually(), ManualButtonLabel,
                CreateLocatorIdentifier("entermydetails"), "Enter details manually");
        }

        /// <summary>
        /// Only the base constructor runs, so the control properties and PerformScan, which the
        /// other constructor sets, stay null.
        /// </summary>
        public MedicareOcrIntroViewModel(INavigationMediator navigationMediator)
        : base(navigationMediator)
        {
        }
    }
}
