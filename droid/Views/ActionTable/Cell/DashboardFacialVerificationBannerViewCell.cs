/*
 * Shows a dashboard banner with a title and a description and makes the whole banner tappable. The
 * constructor looks up the three child views once. Each BindSetup first removes any click handler
 * left by an earlier item, then, for an action header item, fills in the text and wires a new
 * handler.
 */
using System;
using Android.Views;
using Android.Widget;
using pribeRel.Droid.Steps.Dashboard;
using pribeRel.Presentation.Contract.Steps;

namespace pribeRel.Droid.Views.ActionTable.Cell
{
    public class  DashboardFacialVerificationBannerViewCell : ActionTableBaseViewCell<IStepSectionItem>
    {
        private readonly TextView _title;
        private readonly TextView _description;
        private readonly LinearLayout _dashboardBannerView;
        /// <summary>
        /// Stored so that this exact delegate can be unsubscribed when the recycled cell is bound
        /// again.
        /// </summary>
        private EventHandler _bannerClickHandler;

        public DashboardFacialVerificationBannerViewCell(View view) : base(view)
        {
            _title = view.FindViewById<TextView>(Resource.Id.TitleLabel);
            _description = view.FindViewById<TextView>(Resource.Id.DescriptionLabel);
            _dashboardBannerView = view.FindViewById<LinearLayout>(Resource.Id.DashboardBannerView);
        }

        protected override void BindSetup()
        {
            // Without removing the old handler, a reused cell would run the previous item's
            // action, or several actions on a single tap.
            if (_bannerClickHandler != null)
            {
                _dashboardBannerView.Click -= _bannerClickHandler;
                _bannerClickHandler = null;
            }

            // Only action headers are handled; other items leave the text unchanged and leave the
            // banner with no click handler.
            switch (Item)
            {
                case StepSectionActionHeader actionHeader:
                    _title.Text = actionHeader.Title.Value;
                    _description.Text = actionHeader.Description;

                    _bannerClickHandler = (sender, e) =>
                    {
                        actionHeader.ActionTitle.OnTapped.Execute(null);
                    };
                    _dashboardBannerView.Click += _bannerClickHandler;
                    break;

            }
        }
    }
}
