/*
 * Fetches version configuration asynchronously, records alert and upgrade dismissals, and lists
 * system messages as Alert values.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Model;

namespace pribeRel.Business.Contract.Component
{
    public interface IVersionComponent
    {
        Task<BusinessResult<VersionResponseModel>> GetConfigurationAsync();

        /// <summary>
        /// The check takes a whole Alert, while DismissAlert takes only a key string.
        /// </summary>
        bool IsAlertDismissed(Alert alert);

        void DismissAlert(string alertKey);

        void DismissUpgrade();

        IEnumerable<Alert> GetSystemMessages();
    }
}
