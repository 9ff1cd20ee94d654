/*
 * Updates device registration from a DeviceRegistrationModel and disables notifications, both
 * async, or unenrolls synchronously.
 */
using System.Threading.Tasks;
using pribeRel.Business.Contract.Model;

namespace pribeRel.Business.Contract.Component
{
    public interface IDeviceRegistrationComponent
    {
        Task UpdateDeviceRegistrationAsync(DeviceRegistrationModel deviceRegistration);
        Task DisableDeviceNotificationsAsync();
        void UnenrollFromNotifications();
    }
}
