namespace pribeRel.Services.Notifications.Contract
{
    /// <summary>
    /// The push-notification token of this device and the service that issued it
    /// </summary>
    public interface ITokenProviderService
    {
        /// <summary>
        /// Only meaningful together with TokenProvider, which names the issuing service.
        /// </summary>
        string CurrentToken { get; }

        string TokenProvider { get; }

        bool NotificationsEnabled { get; }

        void UnenrollFromNotifications();
    }
}
