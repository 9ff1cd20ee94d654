/*
 * Shows the About step: a toolbar with a back button and a RecyclerView that lists the view
 * model's about sections. AboutActivity builds the views once the view model is loaded and binds
 * the screen bar and back button afterwards. AboutActionListViewAdapter maps each section item's
 * runtime type to a view type, creates the matching Information cell for it, and binds the item to
 * that cell. Item types it does not recognise are passed on to ActionListViewAdapter at each of
 * these three stages.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using GalaSoft.MvvmLight.Helpers;
using pribeRel.Droid.Views.ActionTable;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps;
using pribeRel.Presentation.Contract.Steps.About;
using System;
using Information = pribeRel.Droid.Views.ActionTable.Cell.Information;

namespace pribeRel.Droid.Steps.About
{
    [Activity(Label = "pribeRel", Theme = "@style/pribeRel.Theme", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize)]
    public class AboutActivity : StepActivity<AboutViewModel>
    {
        private LinearLayoutManager _layoutManager;
        private TextView _actionTitle;
        private RelativeLayout _screenBarTitle;

        protected override void OnViewModelLoaded()
        {
            // The colour is resolved against the activity's current theme, so a themed colour
            // resource takes that theme's value.
            Window.SetNavigationBarColor(Resources.GetColor(Resource.Color.mgiColourBlueLighten2, Theme));

            SetActionBar(Resource.Id.toolbar, Resource.String.AboutPribeRel);
            SetContentView(Resource.Layout._0_about_activity);

            _actionTitle = FindViewById<TextView>(Resource.Id.actionTitle);
            _screenBarTitle = FindViewById<RelativeLayout>(Resource.Id.screenBarTitle);
            // Kept local because the adapter is attached here and nothing else reads the list
            // afterwards.
            var listView = FindViewById<RecyclerView>(Resource.Id._0_info_otherListView);
            BackButton = FindViewById<ImageButton>(Resource.Id.backButton);

            _layoutManager = new LinearLayoutManager(this);

            listView.SetLayoutManager(_layoutManager);
            // HasFixedSize tells RecyclerView that item changes do not alter its own size, and
            // disabling nested scrolling stops the list from passing scroll events to a scrolling
            // parent.
            listView.HasFixedSize = true;
            listView.NestedScrollingEnabled = false;

            // The adapter receives AboutSectionList once, here; nothing in this file swaps it
            // later.
            listView.SetAdapter(new AboutActionListViewAdapter(ViewModel.AboutSectionList));
        }

        protected override void AttachBindings()
        {
            // These bindings read _actionTitle, _screenBarTitle and BackButton, so they depend on
            // OnViewModelLoaded having assigned them first.
            base.AttachBindings();

            Bind(ViewModel.ScreenBar, _actionTitle, _screenBarTitle);
            Bind(ViewModel.BackButton, BackButton);
        }
    }

    public class AboutActionListViewAdapter : ActionListViewAdapter
    {
        /// <summary>
        /// View type codes for the About items. GetItemViewType and OnCreateViewHolder must agree
        /// on them, and the base adapter must never return any of these values, or its rows would
        /// be built with About cells.
        /// </summary>
        protected const int AboutSectionViewType = 12;
        protected const int TutorialSectionViewType = 13;
        protected const int SupportedServicesSectionViewType = 14;
        protected const int FeedbackSectionViewType = 15;
        protected const int HelpSectionViewType = 16;
        protected const int VersionSectionViewType = 17;

        public AboutActionListViewAdapter(System.Collections.Generic.IEnumerable<Presentation.Contract.Steps.StepSection> list) : base(list)
        {
        }

        public override int GetItemViewType(int position)
        {
            // Matches on the item's runtime type. For example, an AppVersionStepSectionLabelItem
            // yields 17, which OnCreateViewHolder turns into a VersionLabelViewCell.
            switch (Items[position])
            {
                case AboutPribeRelStepSectionLinkItem _:
                    return AboutSectionViewType;
                case GiveFeedbackStepSectionLinkItem _:
                    return FeedbackSectionViewType;
                case HelpStepSectionLinkItem _:
                    return HelpSectionViewType;
                case SupportedServicesStepSectionLinkItem _:
                    return SupportedServicesSectionViewType;
                case TutorialStepSectionActionItem _:
                    return TutorialSectionViewType;
                case AppVersionStepSectionLabelItem _:
                    return VersionSectionViewType;
            }

            return base.GetItemViewType(position);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var item = Items[position];

            // The five link and action items share one bind path through an IStepSectionItem cell,
            // while the version label needs a StepSectionLabelItem cell. Each as-cast relies on
            // OnCreateViewHolder having built a cell of that type for the same item; a mismatched
            // holder becomes null and Bind throws a NullReferenceException.
            switch (item)
            {
                case AboutPribeRelStepSectionLinkItem _:
                case GiveFeedbackStepSectionLinkItem _:
                case HelpStepSectionLinkItem _:
                case SupportedServicesStepSectionLinkItem _:
                case TutorialStepSectionActionItem _:
                    (holder as ActionTableBaseViewCell<IStepSectionItem>).Bind(item as StepSectionItem);
                    break;
                case AppVersionStepSectionLabelItem infoItem:
                    (holder as ActionTableBaseViewCell<StepSectionLabelItem>).Bind(infoItem);
                    break;
                default:
                    base.OnBindViewHolder(holder, position);
                    break;
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            switch (viewType)
            {
                case AboutSectionViewType:
                    return new Information.AboutViewCell(parent);
                case FeedbackSectionViewType:
                    return new Information.FeedbackViewCell(parent);
                case HelpSectionViewType:
                    return new Information.HelpViewCell(parent);
                case SupportedServicesSectionViewType:
                    return new Information.SupportedServicesViewCell(parent);
                case TutorialSectionViewType:
                    return new Information.TutorialViewCell(parent);
                case VersionSectionViewType:
                    return new Information.VersionLabelViewCell(parent);
            }

            // Any view type not listed above, including every type coming from the base
            // GetItemViewType, is created by the base adapter.
            return base.OnCreateViewHolder(parent, viewType);
        }
    }
}
