/*
 * Shared text for retryable errors: a fixed title, a try-again body with a help link, and a
 * description of that link. Subclasses give only the code passed to the base.
 */
namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public abstract class RecoverableLivenessErrorDetails : LivenessErrorDetails
    {
        public override string Content => $"Try again. If the issue persists, try again later.<br/><br/><a href=\"https://www.identity-help.example/verifymyphoto\">Get help</a>";

        public override string ContentDescription => $"Opens {CommonLinks.LinkWithoutProtocol("https://www.identity-help.example/verifymyphoto")} in browser";

        public override string Title => "Something went wrong";

        protected RecoverableLivenessErrorDetails(string errorCode) : base(errorCode)
        {
        }
    }
}
