/*
 * Device-specific liveness error that derives directly from LivenessErrorDetails. It therefore
 * defines its own title and body instead of using the recoverable or non-recoverable wording, and
 * adds its code.
 */
namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public class UnsupportedDevice : LivenessErrorDetails
    {
        public override string Content => $"pribeRel can't verify your photo with this device.<br/><br/><a href=\"https://www.identity-help.example/verifymyphoto\">Get help</a>";

        public override string ContentDescription => $"Opens {CommonLinks.LinkWithoutProtocol("https://www.identity-help.example/verifymyphoto")} in browser";

        public override string Title => "Unsupported device";

        public UnsupportedDevice() : base(LivenessCodes.LIV000008.ToString())
        {
        }
    }
}
