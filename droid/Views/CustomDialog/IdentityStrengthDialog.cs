/*
 * Shows a popup describing three identity strength levels. Each level has a ReadOrderTitleView
 * whose icon, title and description come from the step's view model. Titles and descriptions
 * follow their source controls through bindings that post updates to the main thread. These
 * bindings go into the base Bindings list so Dismiss detaches them. The close button dismisses the
 * dialog and then tells the step to continue.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.Widget;
using Xamarin.Essentials;
using GalaSoft.MvvmLight.Helpers;
using pribeRel.Presentation.Contract.Steps.Alerts;

namespace pribeRel.Droid.Views.CustomDialog
{
    public class IdentityStrengthDialog : CustomDialog<IdentityStrengthMessagePopupViewModel>
    {
        private TextView _title;
        private ReadOrderTitleView _basicView;
        private ReadOrderTitleView _standardView;
        private ReadOrderTitleView _strongView;

        private Button _closeButton;
        private readonly IdentityStrengthMessagePopupStep _step;

        public static IdentityStrengthDialog Build(Activity activity, IdentityStrengthMessagePopupStep step)
        {
            return new IdentityStrengthDialog(activity, step);
        }

        /// <summary>
        /// The base constructor runs InitView and Bind before _step is assigned. Bind only
        /// registers a click handler here, and _step is read later, when Dismiss runs.
        /// </summary>
        private IdentityStrengthDialog(Activity activity, IdentityStrengthMessagePopupStep step) : base(activity, step.StepViewModel)
        {
            _step = step;
        }

        protected override void InitView()
        {
            base.InitView();
            // Views are looked up in InitView because the base calls it before Bind, which
            // dereferences them.
            Dialog.SetContentView(Resource.Layout.generic_popup);
            _title = Dialog.FindViewById<TextView>(Resource.Id.GenericPopupTitle);
            _basicView = Dialog.FindViewById<ReadOrderTitleView>(Resource.Id.BasicStrengthInformation);
            _standardView = Dialog.FindViewById<ReadOrderTitleView>(Resource.Id.StandardStrengthInformation);
            _strongView = Dialog.FindViewById<ReadOrderTitleView>(Resource.Id.StrongStrengthInformation);

            _closeButton = Dialog.FindViewById<Button>(Resource.Id.GenericPopupButton);
        }

        protected override void Bind()
        {
            _title.Text = ViewModel.MessagePopupTitle.Label;
            BindReadOrderTitleView(_basicView, ViewModel.BasicStrengthInformation);
            BindReadOrderTitleView(_standardView, ViewModel.StandardStrengthInformation);
            BindReadOrderTitleView(_strongView, ViewModel.StrongStrengthInformation);

            _closeButton.Text = ViewModel.NextButton.Label;

            RegisterButtonClickHandler(_closeButton, (s, e) =>
            {
                Dismiss();
            });
        }

        protected override void Dismiss()
        {
            // Base dismissal runs first, so bindings and click handlers are detached before the
            // step moves on.
            base.Dismiss();
            _step.OnContinue();
        }

        private void BindReadOrderTitleView(ReadOrderTitleView view, Presentation.Contract.Controls.TitledLabelWithResourceImageControl control)
        {
            view.LeadingIcon.SetImageResource(GetImageResouce(control));
            // This description is built once from the current values, so later title or label
            // changes update only the text views.
            view.ContentDescription = control.Title + ", " + control.Label;

            // Source changes can arrive off the UI thread, so each text update is posted to the
            // main thread.
            var binding = control.SetBinding(() => control.Title)
                .WhenSourceChanges(() => MainThread.BeginInvokeOnMainThread(() => view.Title.Text = control.Title));

            var binding2 = control.SetBinding(() => control.Label)
                .WhenSourceChanges(() => MainThread.BeginInvokeOnMainThread(() => view.Description.Text = control.Label));

            Bindings.Add(binding);
            Bindings.Add(binding2);
        }

        private int GetImageResouce(Presentation.Contract.Controls.TitledLabelWithResourceImageControl control)
        {
            // Any resource name other than the three listed throws ArgumentException. This happens
            // during Bind, and therefore while the dialog is being constructed.
            switch (control.ResourceImageControl.ResourceName)
            {
                case "basic":
                    return Resource.Drawable.ic_arrow;
                case "standard":
                    return Resource.Drawable.ic_tick_circle;
                case "strong":
                    return Resource.Drawable.ic_tick_circle_strong;
                default:
                    throw new ArgumentException("Unrecognized image resource is used");
            }
        }
    }
}
