/*
 * Adds the navigation controls to the shared citizenship certificate form: Submit, Back and Help
 * buttons bound to the matching methods of the given edit step, and an information box whose HTML
 * text links to help with citizenship certificates.
 */
using pribeRel.Presentation.Contract.Controls;

namespace pribeRel.Presentation.Contract.Steps.CitizenshipCertificate
{
    public class CitizenshipCertificateDocumentManualViewModel : CitizenshipCertificateDocumentViewModel
    {
        public IconButtonControl Back { get; }
        public LabelledLinkButtonControl Help { get; }
        public LabelledButtonControl Submit { get; }
        public MessageBoxControl Information { get; }

        public CitizenshipCertificateDocumentManualViewModel(INavigationMediator navigationMediator, CitizenshipCertificateDocumentManualEditStep step) : base(navigationMediator)
        {
            // The base constructor has already run, so the form inputs exist before these controls
            // are made; Submit takes its label from the base's NextButtonLabel.
            Submit = new LabelledButtonControl(navigationMediator, step.OnSubmit, NextButtonLabel, CreateLocatorIdentifier("submit"), "Verifies Citizenship certificate details");
            Back = new IconButtonControl(navigationMediator, step.OnBack, ButtonIconType.BackIcon, CreateLocatorIdentifier("back"),  "Back", "Returns back");
            // The help button's description is built from CommonLinks.GenericVerificationHelp
            // passed through LinkWithoutProtocol.
            Help = new LabelledLinkButtonControl(navigationMediator, step.OnHelp, "Help", CreateLocatorIdentifier("help.link"), $"Opens { CommonLinks.LinkWithoutProtocol(CommonLinks.GenericVerificationHelp) } in browser");
            Information = new MessageBoxControl($"<b>Help with your document ID</b><br>If there is an ID on the back, check that first. Only enter letters and numbers, do not enter 'vol' or 'no'.<br/><br/><a href=\"{CommonLinks.CitizenshipCertificateLink}\">Help with citizenship certificates.</a>", CreateLocatorIdentifier("infotext"), "Info alert", "Alert message");
        }
    }
}
