/*
 * Defines alert data and a view model that adds a dismiss button to a dismissable alert.
 */
using EnsureThat;
using System;
namespace pribeRel.Presentation.Contract.Steps
{
    public class AlertModel
    {
        public string Message { get; }
        public AlertType Type { get; }
        public string AlertKey { get; }

        public AlertModel(string message, AlertType alertType, string alertKey)
        {
            // The message and alertKey must each be non-null and not whitespace, or EnsureThat
            // throws before any property is set.
            EnsureThat.EnsureArg.IsNotNullOrWhiteSpace(message, nameof(message));
            EnsureArg.IsNotNullOrWhiteSpace(alertKey, nameof(alertKey));
            Message = message;
            Type = alertType;
            AlertKey = alertKey;
        }
    }

    /// <summary>
    /// Adds no members of its own, so dismissability is expressed by the type alone.
    /// </summary>
    public class DismissableAlertModel : AlertModel
    {
        public DismissableAlertModel(string message, AlertType alertType,  string alertKey) : base(message, alertType, alertKey)
        {
        }
    }


    public class DismissableAlertViewModel : NotificationViewModel
    {
        public Controls.IconButtonControl DismissButton { get; }
        protected override string StepName => "dismissible.alert";

        /// <summary>
        /// The alert passes to the base notification view model, and the dismiss callback must be
        /// non-null.
        /// </summary>
        public DismissableAlertViewModel(INavigationMediator navigationMediator, DismissableAlertModel alert, Action onDismissTapped) : base(alert)
        {
            EnsureArg.IsNotNull(onDismissTapped, nameof(onDismissTapped));
            // The button runs onDismissTapped when tapped and gets a locator built from
            // "notification.close".
            DismissButton = new Controls.IconButtonControl(navigationMediator, onDismissTapped, Controls.ButtonIconType.DismissIcon, CreateLocatorIdentifier("notification.close"), "Dismiss", "Dismisses message");
        }
    }
}
