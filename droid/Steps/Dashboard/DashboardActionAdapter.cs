/*
 * Flattens a list of step sections into one ordered item list for a RecyclerView and gives
 * accordion and header items their own view holders, while every other item kind is handled by the
 * ActionListViewAdapter base. SetData fills Items in display order. GetItemViewType picks a view
 * type from each item's runtime type, OnCreateViewHolder builds the matching holder and
 * OnBindViewHolder binds the item to it. Accordion holders are unbound when they leave the window
 * and rebound with their stored item when they come back.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Java.Lang;
using pribeRel.Droid.Views.ActionTable;
using pribeRel.Droid.Views.ActionTable.Cell;
using pribeRel.Presentation.Contract.Steps;
using pribeRel.Presentation.Contract.Steps.Dashboard;

namespace  pribeRel.Droid.Steps.Dashboard
{
    public class DashboardActionAdapter : ActionListViewAdapter
    {
        /// <summary>
        /// View type ids for accordion and header rows. They share a switch in OnCreateViewHolder
        /// with the base's SectionSeparatorType and DashboardType, so their values must stay
        /// distinct from those, or the duplicate case labels will not compile.
        /// </summary>
        protected const int AccordionSection = 14;
        protected const int HeaderSection = 15;

		public DashboardActionAdapter(IEnumerable<StepSection> list) : base(list)
		{
		}

		protected override void SetData(IEnumerable<StepSection> list)
		{
			// Positions count up from 0 across all sections, so rows appear in the order they are
			// added. Example: a section with a header, items A and B, and a footer gives 0 header,
			// 1 A, 2 separator, 3 B, 4 separator, 5 footer, and the next section starts at 6.
			var position = 0;
	        foreach (var section in list)
		    {
				if (section.DashboardHeader != null)
					Items.Add(position++, section.DashboardHeader);

		        // A null ItemList counts as zero items, so only the header and footer of that
		        // section are added.
		        var count = section.ItemList?.Count() ?? 0;
		        for (var i = 0; i < count; i++)
		        {
			        var item = section.ItemList.ElementAt(i);
			        Items.Add(position++, item);

					// Every item, the last one included, is followed by a separator built from its
					// title's LocatorIdentifier, so item.Title must not be null.
					Items.Add(position++, new StepSectionSeparator(item.Title.LocatorIdentifier));
		        }

				if (section.Footer != null)
					Items.Add(position++, section.Footer);
			}
		}

		/// <summary>
		/// Accordion and header items are matched by runtime type; every other item gets the base
		/// adapter's view type.
		/// </summary>
		public override int GetItemViewType(int position)
		{
			if (Items[position] is DashboardStepSectionAccordionItem)
				return AccordionSection;

            if (Items[position] is StepSectionActionHeader)
                return HeaderSection;

			return base.GetItemViewType(position);
		}

		/// <summary>
		/// Accordion holders are only unbound here and are not passed to the base method; all other
		/// holders go to the base.
		/// </summary>
		public override void OnViewDetachedFromWindow(Object holder)
		{
			if (holder is DashboardAccordionContainerViewCell accordionHolder)
			{
				accordionHolder.Unbind();
			}
			else
				base.OnViewDetachedFromWindow(holder);
		}

		/// <summary>
		/// A holder is rebound only if it still has an Item. Unlike detach, the base method runs
		/// for accordion holders too.
		/// </summary>
		public override void OnViewAttachedToWindow(Object holder)
		{
			if (holder is DashboardAccordionContainerViewCell accordionHolder && accordionHolder.Item != null)
				accordionHolder.Bind(accordionHolder.Item);
			base.OnViewAttachedToWindow(holder);
		}

        /// <summary>
        /// The casts use "as", so they yield null if an item and its holder disagree. This relies
        /// on GetItemViewType and OnCreateViewHolder pairing accordion items with accordion cells
        /// and header items with banner cells.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			var item = Items[position];
			if (item is DashboardStepSectionAccordionItem accordionItem)
			{
				(holder as DashboardAccordionContainerViewCell).Bind(accordionItem);
			}
            else if (item is StepSectionActionHeader actionItem)
            {
                (holder as DashboardFacialVerificationBannerViewCell).Bind(actionItem);
            }
			else
				base.OnBindViewHolder(holder, position);
		}

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			// Each layout is inflated with attachToRoot false, because the RecyclerView attaches
			// the holder views itself.
			var layoutInflater = LayoutInflater.From(parent.Context);
			switch (viewType)
			{
                case HeaderSection:
                    var t = new DashboardFacialVerificationBannerViewCell(layoutInflater.Inflate(Resource.Layout.dashboard_facial_verification_banner_cell, parent, false));
                    return t;
				case AccordionSection:
					var a = new DashboardAccordionContainerViewCell(layoutInflater.Inflate(Resource.Layout.dashboard_accordion_cell, parent, false));
					return a;
				case SectionSeparatorType:
					var s = new ActionTableSeparatorViewCell(layoutInflater.Inflate(Resource.Layout.separator_view, parent, false));
					return s;
				case DashboardType:
					var d = new DashboardActionTableViewCell(layoutInflater.Inflate(Resource.Layout.dashboard_action_cell, parent, false));					
					return d;
				default:
					var c = base.OnCreateViewHolder(parent, viewType);
					return c;
			}
        }
    }
}
