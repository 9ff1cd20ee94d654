/*
 * Shared text for errors that cannot be retried right away: a fixed title, a try-later body with a
 * help link, and a description of that link. Subclasses add only the code.
 */
namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public abstract class NonRecoverableLivenessErrorDetails : LivenessErrorDetails
    {
        public override string Content => $"Try again later.<br/><br/><a href=\"https://www.identity-help.example/verifymyphoto\">Get help</a>";

        public override string ContentDescription => $"Opens {CommonLinks.LinkWithoutProtocol("https://www.identity-help.example/verifymyphoto")} in browser";

        public override string Title => "Something went wrong";

        protected NonRecoverableLivenessErrorDetails(string errorCode) : base(errorCode)
        {
        }
    }
}
