/*
 * Flattens a list of step sections into one RecyclerView adapter, so that sections, their items,
 * separators and footers scroll as a single list. SetData walks each section in order and gives
 * every entry the next integer key in Items. GetItemViewType then maps each entry's runtime type
 * to a view-type constant, and OnCreateViewHolder turns that constant into a cell built on a
 * layout. The attach, detach and recycle hooks unbind cells when they leave the screen and bind
 * them again when they return. Positions are also used as item ids.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Java.Lang;
using pribeRel.Droid.Views.ActionTable.Cell;
using pribeRel.Droid.Views.ActionTable.Cell.Information;
using pribeRel.Presentation.Contract.Steps;

namespace pribeRel.Droid.Views.ActionTable
{
    public partial class ActionListViewAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// View-type codes shared by GetItemViewType and OnCreateViewHolder; each value must stay
        /// unique, since the second switch reads them back to choose a cell.
        /// </summary>
        protected const int StepSection = 1;
        protected const int SwitchSection = 2;
        protected const int DefaultSection = 3;
        protected const int HorizontalLabelSection = 4;
        protected const int FooterSection = 5;
        protected const int VerticalLabelSection = 6;
        protected const int SectionSeparator = 7;
        protected const int ClickableVerticalLabelSection = 8;
        protected const int HtmlFooterSection = 9;
        protected const int ChangeEmailStepSection = 10;
        protected const int IdentityDetailsStepSection = 11;
        protected const int HowToUseStepSection = 12;
        protected const int DoneWhatNowStepSection = 13;

        /// <summary>
        /// Keyed by list position with no gaps from 0, which lets ItemCount be Items.Count and lets
        /// Items[position] look up any row.
        /// </summary>
        public Dictionary<int, StepSectionBase> Items = new Dictionary<int, StepSectionBase>();

        public ActionListViewAdapter(IEnumerable<StepSection> list)
        {
            SetData(list);
        }

        /// <summary>
        /// Items must be empty when this runs, because Dictionary.Add throws on a key already
        /// present. Example: section A has three items and a footer, and section B has one item and
        /// no footer. A's header gets 0, its items 1, 3 and 5, separators 2 and 4, and its footer
        /// 6. B's header gets 7 and its item 8, for nine rows in all.
        /// </summary>
        protected virtual void SetData(IEnumerable<StepSection> list)
        {
            var index = 0;
            foreach (var item in list)
            {
                Items.Add(index++, item);
                var total = item.ItemList.Count();
                for (var i = 0; i < total; i++)
                {
                    var dataObject = item.ItemList.ElementAt(i);
                    Items.Add(index++, dataObject);
                    if (i < total - 1)
                    {
                        // Add a separator line if we are not the last item in the section
                        Items.Add(index++, new StepSectionSeparator(dataObject.Title.LocatorIdentifier));
                    }
                }

                // Add the footer of the section if it exists.
                if (item.Footer != null)
                {
                    Items.Add(index++, item.Footer);
                }
            }
        }

        public override int ItemCount => Items.Count;

        /// <summary>
        /// The id is the position, so ids follow rows rather than items and change when rows shift.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// The cases are tested from top to bottom and the first match wins. A type must therefore
        /// sit above any broader type it would also match. A label item is vertical for any layout
        /// other than Horizontal, and anything matched by no case falls to DefaultSection.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            var item = Items[position];

            switch (item)
            {
                case StepSection _:
                    return StepSection;
                case IStepSectionSwitchItem _:
                    return SwitchSection;
                case StepSectionActionableLabelItem _:
                    return ClickableVerticalLabelSection;
                case StepSectionLabelItem labelItem when labelItem.LabelLayout != StepSectionLabelLayout.Horizontal:
                    return VerticalLabelSection;
                case StepSectionLabelItem _:
                    return HorizontalLabelSection;
                case StepSectionFooter footer when footer.IsHtmlText:
                    return HtmlFooterSection;
                case StepSectionFooter _:
                    return FooterSection;
                case StepSectionSeparator _:
                    return SectionSeparator;
                case pribeRel.Presentation.Contract.Steps.Dashboard.ContentItems.ChangeEmailStepSectionActionItem _:
                    return ChangeEmailStepSection;
                case pribeRel.Presentation.Contract.Steps.Dashboard.ContentItems.IdentityDetailsStepSectionActionItem _:
                    return IdentityDetailsStepSection;
                case pribeRel.Presentation.Contract.Steps.Dashboard.ContentItems.HowToUseStepSectionActionItem _:
                    return HowToUseStepSection;
                case pribeRel.Presentation.Contract.Steps.Dashboard.ContentItems.DoneWhatNowStepSectionLinkItem _:
                    return DoneWhatNowStepSection;
                default:
                    return DefaultSection;
            }
        }

        /// <summary>
        /// Only holders whose type is, or derives from,
        /// ActionTableBaseViewCell&lt;IStepSectionItem&gt; pass the cast. Cells built over a
        /// narrower item type, such as the footer and label cells, get null from the cast and go
        /// straight to the base.
        /// </summary>
        public override void OnViewDetachedFromWindow(Object holder)
        {
            (holder as ActionTableBaseViewCell<IStepSectionItem>)?.Unbind();
            base.OnViewDetachedFromWindow(holder);
        }

        public override void OnViewAttachedToWindow(Object holder)
        {
            if (holder is ActionTableBaseViewCell<IStepSectionItem> cell)
            {
                // Binds again at the holder's current adapter position, to restore what the detach
                // or recycle hooks unbound.
                OnBindViewHolder(cell, cell.AdapterPosition);
            }
            base.OnViewAttachedToWindow(holder);
        }

        public override void OnViewRecycled(Object holder)
        {
            (holder as ActionTableBaseViewCell<IStepSectionItem>)?.Unbind();
            base.OnViewRecycled(holder);
        }

        /// <summary>
        /// Each code returned by GetItemViewType picks a cell class and a layout here. Both label
        /// types share ActionTableLabelViewCell but use different layouts. Both footer types share
        /// the footer layout but use different cells. DoneWhatNowViewCell is given the parent and
        /// inflates nothing here.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var inflater = LayoutInflater.From(parent.Context);
            switch (viewType)
            {
                case StepSection:
                    return new ActionTableHeaderViewCell(inflater.Inflate(Resource.Layout.action_table_section, parent, false));
                case SwitchSection:
                    return new ActionTableSwitchViewCell(inflater.Inflate(Resource.Layout.action_table_switch, parent, false));
                case ClickableVerticalLabelSection:
                    return new ClickableActionTableLabelViewCell(inflater.Inflate(Resource.Layout.action_table_clickable_label, parent, false));
                case HorizontalLabelSection:
                    return new ActionTableLabelViewCell(inflater.Inflate(Resource.Layout.action_table_label, parent, false));
                case HtmlFooterSection:
                    return new ActionTableHtmlFooterViewCell(inflater.Inflate(Resource.Layout.action_table_footer, parent, false));
                case FooterSection:
                    return new ActionTableFooterViewCell(inflater.Inflate(Resource.Layout.action_table_footer, parent, false));
                case VerticalLabelSection:
                    return new ActionTableLabelViewCell(inflater.Inflate(Resource.Layout.action_table_vertical_label, parent, false));
                case SectionSeparator:
                    return new ActionTableSeparatorViewCell(inflater.Inflate(Resource.Layout.action_table_separator, parent, false));
                case ChangeEmailStepSection:
                    return new ChangeEmailActionTableViewCell(inflater.Inflate(Resource.Layout.change_email_step_table_view, parent, false));
                case IdentityDetailsStepSection:
                    return new IdentityDetailsActionTableViewCell(inflater.Inflate(Resource.Layout.dashboard_identity_strength, parent, false));
                case HowToUseStepSection:
                    return new HowToUseActionTableViewCell(inflater.Inflate(Resource.Layout.dashboard_how_to_use_action, parent, false));
                case DoneWhatNowStepSection:
                    return new DoneWhatNowViewCell(parent);
                default:
                    return new ActionTableViewCell(inflater.Inflate(Resource.Layout.action_table_cell, parent, false));
            }
        }
    }

    /// <summary>
    /// An empty, non-toggled item that exists only so that SetData can put a separator row between
    /// items.
    /// </summary>
    internal class StepSectionSeparator : StepSectionItem
    {
        public StepSectionSeparator(string locatorIdentifier) : base("", false, false, locatorIdentifier)
        {
        }
    }
}
