using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Business.Repository;
using pribeRel.Services.Cache.Contract;
using pribeRel.Services.Date;

namespace pribeRel.Business.Component
{
    /// <summary>
    /// The configuration the server gives this version of the app (alerts, capabilities, upgrade link),
    /// kept in the cache so that every state can ask for it, and the alerts and upgrade the user dismissed.
    /// </summary>
    public class VersionComponent : BaseComponent, IVersionComponent
    {
        /// <summary>
        /// The cache key of the configuration, which <see cref="Application"/> reads as well.
        /// </summary>
        public const string ConfigurationCacheKey = "Configuration";

        private readonly IReadableRepository<VersionResponseModel> _versionRepository;
        private readonly ICacheProvider<VersionResponseModel> _cacheProvider;
        /// <summary>
        /// Dismissals live only in this instance and are never removed; one dismissed key hides
        /// every alert that carries that key.
        /// </summary>
        private readonly ISet<string> _dismissedAlertKeys = new HashSet<string>();

        public VersionComponent(IApplication application, IMapper mapper,
            IReadableRepository<VersionResponseModel> versionRepository,
            ICacheProvider<VersionResponseModel> cacheProvider) : base(application, mapper)
        {
            _versionRepository = versionRepository;
            _cacheProvider = cacheProvider;
        }

        public async Task<BusinessResult<VersionResponseModel>> GetConfigurationAsync()
        {
            // Only a Current entry is served from the cache; an entry in any other state is
            // fetched again.
            var cachedConfiguration = _cacheProvider.Get(ConfigurationCacheKey);

            if (cachedConfiguration.State == CacheState.Current)
            {
                return new BusinessResult<VersionResponseModel>(cachedConfiguration.Data);
            }

            // Anonymous, so the configuration can be fetched before anyone logs in.
            var link = new ResourceLink("/api/v1/version", "get", AuthenticationType.Anonymous, TargetType.Api);
            var result = await _versionRepository.GetAsync(link);

            // Failed and incomplete results are returned without caching, so the next call asks
            // the server again.
            if (result.Successful)
            {
                _cacheProvider.Add(ConfigurationCacheKey, result.Response, new CachePolicy());
            }

            return result;
        }

        public bool IsAlertDismissed(Alert alert)
        {
            return _dismissedAlertKeys.Contains(alert.AlertKey);
        }

        public void DismissAlert(string alertKey)
        {
            _dismissedAlertKeys.Add(alertKey);
        }

        public void DismissUpgrade()
        {
            // Only the concrete Application has a settable flag; with any other IApplication the
            // dismissal is not recorded.
            if (Application is Application application)
            {
                application.UpgradeActioned = true;
            }
        }

        /// <summary>
        /// The alerts of the configuration that apply now and that the user has not dismissed.
        /// </summary>
        public IEnumerable<Alert> GetSystemMessages()
        {
            // Reads whatever the cache holds, in any state, and never fetches; with no data cached
            // there are no alerts.
            var configuration = _cacheProvider.Get(ConfigurationCacheKey).Data;

            if (configuration == null)
            {
                return Enumerable.Empty<Alert>();
            }

            // The window includes the start and excludes the end, both compared in UTC with server
            // time; an alert ending at 10:00 UTC is gone at 10:00 exactly. ToList fixes the list,
            // so later dismissals leave it unchanged.
            return configuration.Alerts
                .Where(alert => !IsAlertDismissed(alert)
                                && alert.StartDateTime.ToUniversalTime() <= ServerDateTime.UtcNow
                                && alert.EndDateTime.ToUniversalTime() > ServerDateTime.UtcNow)
                .ToList();
        }
    }
}
