using AndroidX.RecyclerView.Widget;
using pribeRel.Droid.Views.ActionTable.Cell;
using pribeRel.Presentation.Contract.Steps;

namespace pribeRel.Droid.Views.ActionTable
{
    public partial class ActionListViewAdapter
    {
        /// <summary>The separator row's view type under the name the dashboard's adapter uses.</summary>
        protected const int SectionSeparatorType = SectionSeparator;

        /// <summary>
        /// The dashboard's plain action rows (the items no other view type claims): the dashboard's adapter makes them
        /// with the dashboard action cell.
        /// </summary>
        protected const int DashboardType = DefaultSection;

        /// <summary>
        /// Binds the row at <paramref name="position"/> to the cell made for it in <see cref="OnCreateViewHolder"/>: each
        /// action table cell binds one kind of item, so the cell's kind says how to hand it the item. Subclasses bind
        /// their own cells first and leave the rest to this.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Positions with no item in Items are left unbound.
            if (!Items.TryGetValue(position, out var item))
                return;

            // Each case needs both the cell's kind and the item's type to match, and cases are
            // tried in order. The general IStepSectionItem case sits last so the more specific
            // cells get their items first. A holder and item matching no case are left unbound.
            switch (holder)
            {
                case ActionTableBaseViewCell<StepSection> sectionCell when item is StepSection section:
                    sectionCell.Bind(section);
                    break;
                case ActionTableBaseViewCell<IStepSectionSwitchItem> switchCell when item is IStepSectionSwitchItem switchItem:
                    switchCell.Bind(switchItem);
                    break;
                case ActionTableBaseViewCell<StepSectionActionableLabelItem> clickableLabelCell when item is StepSectionActionableLabelItem clickableLabel:
                    clickableLabelCell.Bind(clickableLabel);
                    break;
                case ActionTableBaseViewCell<StepSectionLabelItem> labelCell when item is StepSectionLabelItem label:
                    labelCell.Bind(label);
                    break;
                case ActionTableBaseViewCell<IdentityStrengthFooter> identityFooterCell when item is IdentityStrengthFooter identityFooter:
                    identityFooterCell.Bind(identityFooter);
                    break;
                case ActionTableBaseViewCell<StepSectionFooter> footerCell when item is StepSectionFooter footer:
                    footerCell.Bind(footer);
                    break;
                case ActionTableBaseViewCell<StepSectionSeparator> separatorCell when item is StepSectionSeparator separator:
                    separatorCell.Bind(separator);
                    break;
                case ActionTableBaseViewCell<IStepSectionLinkItem> linkCell when item is IStepSectionLinkItem link:
                    linkCell.Bind(link);
                    break;
                case ActionTableBaseViewCell<IStepSectionItem> itemCell when item is IStepSectionItem sectionItem:
                    itemCell.Bind(sectionItem);
                    break;
            }
        }
    }
}
