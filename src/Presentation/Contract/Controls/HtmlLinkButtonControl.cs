/*
 * A labelled button with an empty label and locator that also carries a required non-blank URL,
 * which the link builder uses to match taps to this control.
 */
using System;
using EnsureThat;

namespace pribeRel.Presentation.Contract.Controls
{
    public class HtmlLinkButtonControl : LabelledButtonControl
    {
        public string Url { get; }

        public HtmlLinkButtonControl
        (
            INavigationMediator mediator,
            Action action,
            string url
        ) : base(mediator, action)
        {
            EnsureArg.IsNotNullOrWhiteSpace(url);
            Url = url;
        }
    }
}
