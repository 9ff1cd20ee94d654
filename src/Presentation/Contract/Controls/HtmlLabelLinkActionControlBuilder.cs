/*
 * Assembles an HtmlLabelLinkActionControl by concatenating HTML fragments and bold anchor links
 * onto its label. Each link's button control is registered so that a later HandleLink call for a
 * URL can run the matching control's command. Init creates the builder, and Append and AppendLink
 * add content in call order. Build returns the same instance that is being built, so any append
 * made after Build still changes it.
 */
using EnsureThat;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;

namespace pribeRel.Presentation.Contract.Controls
{
    public class HtmlLabelLinkActionControlBuilder
    {
        private readonly HtmlLabelLinkActionControlBuilt _control;

        private HtmlLabelLinkActionControlBuilder
        (
            string description,
            string locatorId
        )
        {
            _control = new HtmlLabelLinkActionControlBuilt(description, locatorId);
        }

        public static HtmlLabelLinkActionControlBuilder Init(string description, string locatorId)
        {
            return new HtmlLabelLinkActionControlBuilder(description, locatorId);
        }

        public HtmlLabelLinkActionControlBuilder Append
        (
            string html
        )
        {
            EnsureArg.IsNotNullOrEmpty(html);
            _control.Label += html;

            return this;
        }

        public HtmlLabelLinkActionControlBuilder AppendLink
        (
            string text,
            HtmlLinkButtonControl control
        )
        {
            EnsureArg.IsNotNullOrEmpty(text);
            EnsureArg.IsNotNull(control);
            EnsureArg.IsNotNullOrEmpty(control.Url);

            _control.Label += $"<b><a href=\"{control.Url}\">{text}</a></b>";
            // Enumerable.Append returns a new sequence, which replaces the initial List each time
            // a link is added.
            _control.LabelledLinkButtonControls = _control.LabelledLinkButtonControls.Append(control);

            return this;
        }

        public HtmlLabelLinkActionControl Build()
        {
            return _control;
        }

        private class HtmlLabelLinkActionControlBuilt : HtmlLabelLinkActionControl
        {
            public IEnumerable<HtmlLinkButtonControl> LabelledLinkButtonControls { get; set; }

            /// <summary>
            /// Starts with an empty label, so the Append and AppendLink calls supply all of the
            /// label text.
            /// </summary>
            public HtmlLabelLinkActionControlBuilt(string description, string locatorId) : base(string.Empty, description, locatorId)
            {
                LabelledLinkButtonControls = new List<HtmlLinkButtonControl>();
            }

            public override void HandleLink(string url)
            {
                // When two links share a URL, only the first registered one runs; an unknown URL
                // does nothing.
                LabelledLinkButtonControls.FirstOrDefault(control => control.Url == url)?.OnTapped.Execute(null);
            }
        }
    }
}
