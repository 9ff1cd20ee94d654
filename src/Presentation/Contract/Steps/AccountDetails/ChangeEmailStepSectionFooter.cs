/*
 * Footer for the email section; isHtmlText tells the base whether value holds HTML markup.
 */
namespace pribeRel.Presentation.Contract.Steps.AccountDetails
{
    public class ChangeEmailStepSectionFooter : StepSectionFooter
    {
        public ChangeEmailStepSectionFooter(string value, string rootLocatorIdentifier, bool isHtmlText) : base(value, rootLocatorIdentifier, isHtmlText)
        {
        }
    }
}
