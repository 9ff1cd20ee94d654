/*
 * Label with a title, deriving its sub-locators from the root. For example, root "row" gives
 * "row.title" as LocatorIdentifier, along with "row.label" and "row.chevron".
 */
using EnsureThat;

namespace pribeRel.Presentation.Contract.Controls
{
    public class TitledLabelControl : LabelledBaseControl
    {
        public override string LocatorIdentifier => RootLocatorIdentifier + ".title";
        public virtual string LabelLocatorIdentifier => RootLocatorIdentifier + ".label";
        public virtual string ChevronLocatorIdentifier => RootLocatorIdentifier + ".chevron";

        private string _title;
        public string Title
        {
            get => _title;
            set => Set(ref _title, value);
        }

        private string _titleLocatorId;
        public string TitleLocatorId
        {
            get => _titleLocatorId;
            set => Set(ref _titleLocatorId, value);
        }

        public TitledLabelControl(string title, string label, string locatorId) : base(label, locatorId)
        {
            Ensure.String.IsNotNull(title, "title");
            Ensure.String.IsNotNull(locatorId, "locatorId");
            Title = title;
            // TitleLocatorId holds the raw root locator, not the ".title" form that
            // LocatorIdentifier returns.
            TitleLocatorId = locatorId;
        }
    }
}
