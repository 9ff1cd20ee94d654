/*
 * Label and icon controls for an error banner. Each control's locator id is the root id with a
 * fixed suffix appended.
 */
using pribeRel.Presentation.Contract.Controls;

namespace pribeRel.Presentation.Contract
{
    public class PageErrorMessage
    {
        public LabelControl Code { get; set; }
        public LabelControl Title { get; set; }

        public LabelControl Description { get; set; }

        public ResourceImageControl Icon { get; set; }

        /// <summary>
        /// The root id is joined with no separator, so it should end in one: a root of "a.b."
        /// yields "a.b.pageerror.description". Code and Title stay null when only this constructor
        /// runs.
        /// </summary>
        public PageErrorMessage(string description, string rootLocatorId)
        {
            EnsureThat.EnsureArg.IsNotNullOrWhiteSpace(description);
            Description = new LabelControl(description, rootLocatorId + "pageerror.description");
            Icon = new ResourceImageControl(rootLocatorId + "pageerror.icon", "Error alert");
        }

        /// <summary>
        /// The description check runs first through the chained constructor, and then title and
        /// code must both be non-blank.
        /// </summary>
        public PageErrorMessage(string description, string title, string code, string rootLocatorId) : this(description, rootLocatorId)
        {
            EnsureThat.EnsureArg.IsNotNullOrWhiteSpace(title);
            EnsureThat.EnsureArg.IsNotNullOrWhiteSpace(code);
            Code = new LabelControl(code, rootLocatorId + "pageerror.errorcode");
            Title = new LabelControl(title, rootLocatorId + "pageerror.heading");
        }
    }
}
