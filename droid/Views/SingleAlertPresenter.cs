/*
 * Shows one alert at a time inside a container view. The constructor inflates a single alert
 * layout once, sets its margins, wires the close button and loads the show and hide animations.
 * PresentAsync replaces the current alert. If one was shown, it fades it out, waits for the
 * animation and hides the container, then shows the new alert with its text and close-button
 * visibility. Passing null hides the current alert and shows nothing. The close command and both
 * async methods share _currentAlert, so the button always acts on the alert that is current when
 * tapped.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.AppCompat.App;
using Android.Views.Accessibility;
using GalaSoft.MvvmLight.Helpers;
using Java.Util.Jar;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Steps;

namespace pribeRel.Droid.Views
{
    public class SingleAlertPresenter
    {
        /// <summary>
        /// A value in dp. It is multiplied by display density to get pixels, while the top margin
        /// of 0 needs no conversion.
        /// </summary>
        private const int MarginDpi = 30;
        private const int TopMarginDpi = 0;

        private readonly ViewGroup _container;
        private readonly View _alertRoot;
        private readonly TextView _alertTextView;
        private readonly Button _alertCloseButton;
        private NotificationViewModel _currentAlert;

        private readonly Animation _showAnim;
        private readonly Animation _hideAnim;

        public SingleAlertPresenter(Context context, ViewGroup container, int traversalBeforeId) : this(context, container)
        {
            AccessibilityTraversalBefore(traversalBeforeId);
        }

        public SingleAlertPresenter(Context context, ViewGroup container)
        {
            _container = container;
            _alertRoot = LayoutInflater.FromContext(context).Inflate(Resource.Layout.layout_single_alert, container, false);
            _alertTextView = _alertRoot.FindViewById<TextView>(Resource.Id.tv_alert_text);
            _alertCloseButton = _alertRoot.FindViewById<Button>(Resource.Id.btn_close_alert);

            // Reads _currentAlert at tap time. The tap does nothing if the alert is not
            // dismissable or has no button or command.
            _alertCloseButton.SetCommand(new GalaSoft.MvvmLight.Command.RelayCommand(
                () =>
                    ((_currentAlert as DismissableAlertViewModel)?.DismissButton)?.OnTapped?.Execute(null)
            ));

            var displayDensity = context.Resources.DisplayMetrics.Density;
            // For example, a density of 2.0 gives 60 px on the left, right and bottom.
            var marginDip = (int) (displayDensity * MarginDpi);

            // Copies the inflated width and height into LinearLayout params, so margins can be set
            // on them.
            var param = new LinearLayout.LayoutParams(_alertRoot.LayoutParameters);
            param.SetMargins(marginDip, TopMarginDpi, marginDip, marginDip);
            _alertRoot.LayoutParameters = param;

            _showAnim = AnimationUtils.LoadAnimation(_container.Context, Resource.Animation.fade_in_scale_up);
            _hideAnim = AnimationUtils.LoadAnimation(_container.Context, Android.Resource.Animation.FadeOut);
        }

        private void AccessibilityTraversalBefore(int id)
        {
            // Screen readers then visit the alert text, the close button, and finally the view
            // with the given id.
            _alertTextView.AccessibilityTraversalBefore = _alertCloseButton.Id;
            _alertCloseButton.AccessibilityTraversalBefore = id;
        }

        public async Task PresentAsync(NotificationViewModel alert)
        {
            var currentAlertAvailable = _currentAlert != null;
            // Assigned before any await, so the close command and ShowCurrentAlertAsync see the
            // new alert even while the old one fades out.
            _currentAlert = alert;

            if (alert is DismissableAlertViewModel dismissableAlert)
                _alertCloseButton.ContentDescription = dismissableAlert.DismissButton.IconDescription;

            // Hiding only happens if an alert was already set. With a null alert the method stops
            // after this block.
            if (currentAlertAvailable)
            {
                _alertRoot.StartAnimation(_hideAnim);
                await Task.Delay(TimeSpan.FromMilliseconds(_hideAnim.Duration));
                _container.Visibility = ViewStates.Gone;
            }

            if (_currentAlert != null)
                await ShowCurrentAlertAsync();
        }

        private async Task ShowCurrentAlertAsync()
        {
            // AddView throws for a view that already has a parent, so the root is added only on
            // first show.
            if (_alertRoot.Parent != _container)
                _container.AddView(_alertRoot);

            _alertTextView.Text = _currentAlert.AlertMessage.Label;

            if (_currentAlert is DismissableAlertViewModel)
                _alertCloseButton.Visibility = ViewStates.Visible;
            else
                _alertCloseButton.Visibility = ViewStates.Gone;

            _alertRoot.StartAnimation(_showAnim);
            _container.Visibility = ViewStates.Visible;
            // The task completes only after the show animation's duration.
            await Task.Delay(TimeSpan.FromMilliseconds(_showAnim.Duration));
        }
    }
}
