/*
 * Builds an HTML anchor label from link text and a URL, with a description that names the link
 * without its protocol.
 */
using EnsureThat;

namespace pribeRel.Presentation.Contract.Controls
{
    public class HTMLLinkLabelControl : HTMLLabelControl
    {
        public HTMLLinkLabelControl
        (
            string linkText,
            string link,
            string locatorId
        )
        : base($"<a href='{link}'>{linkText}</a>", $"Opens {CommonLinks.LinkWithoutProtocol(link)} in browser",
            locatorId)
        {
            // These checks run only after the base constructor has already formatted the label
            // from these arguments.
            EnsureArg.IsNotNullOrEmpty(linkText);
            EnsureArg.IsNotNullOrEmpty(link);
        }
    }
}
