/*
 * Builds and readies the application's dependency container. Configure checks its required inputs,
 * sets process-wide JSON defaults and gets a container from the overridable
 * CreateDependencyService. It then registers the log config, device info, mapped application
 * metadata, a singleton Device and the HTTP config before setting Ready.
 */
using System;
using System.Linq;
using AutoMapper;
using Newtonsoft.Json;
using pribeRel.Application.Launcher.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Services.Dependency.Common;
using pribeRel.Services.Dependency.Contract;
using pribeRel.Services.Http.Contract;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Application.Launcher
{
    public class Launcher : ILauncher
    {
        public IDependencyService Configure(LaunchConfiguration configuration, ILogConfig logConfig, Contract.Environment environment)
        {
            // Both checks run before any global setting changes or anything is registered.
            if (configuration.ApplicationInfo == null)
                throw new ArgumentNullException("ApplicationInfo is missing from configuration.");
            if (configuration.DeviceInfo == null)
                throw new ArgumentNullException("DeviceInfo is missing from configuration.");

            // Replaces Json.NET's default settings for the whole process. Dates are converted to
            // UTC and written with at most three fraction digits, with trailing zeros dropped, so
            // a whole-second UTC time has no fraction and ends in Z.
            JsonConvert.DefaultSettings = () => new JsonSerializerSettings
            {
                DateTimeZoneHandling =
                    DateTimeZoneHandling
                        .Utc,
                DateFormatString = "yyyy'-'MM'-'dd'T'HH':'mm':'ss.FFFK"
            };

            var dependencyService = CreateDependencyService(configuration);
            dependencyService.Register<ILogConfig>(logConfig);
            dependencyService.Register<IDeviceInfo>(configuration.DeviceInfo);
            // Builds a one-off AutoMapper configuration that includes both profiles, used here
            // only to copy IApplicationInfo onto an ApplicationMetaData instance.
            var applicationMetaData = new MapperConfiguration(cfg =>
                                    {
                                        cfg.AddProfile<Presentation.Mapper.BusinessMapperProfile>();
                                        cfg.AddProfile<Business.Mapper.ServiceMapperProfile>();
                                        cfg.CreateMap<IApplicationInfo, ApplicationMetaData>();
                                    })
                                    .CreateMapper()
                                    .Map<ApplicationMetaData>(configuration.ApplicationInfo);
            dependencyService.Register<IApplicationMetaData>(applicationMetaData);
            // Registered as a factory, so secure storage is resolved the first time IDevice is
            // requested rather than now, and ISecureStorage must be registered by then. Singleton
            // scope keeps that one instance.
            dependencyService.Register<IDevice>(() => new Device(configuration.DeviceInfo.PlatformType,
                configuration.DeviceInfo.RuntimeType,
                configuration.DeviceInfo.RuntimeVersion,
                configuration.DeviceInfo.FormFactorType,
                configuration.DeviceInfo.Capabilities.Select(capability => (DeviceCapability)capability),
                configuration.DeviceInfo.Name,
                dependencyService.Resolve<Services.Storage.Contract.ISecureStorage>()),
                Scope.Singleton);

            // HttpConfig loads certificates immediately, so a missing or unreadable required
            // certificate makes Configure throw before Ready is set.
            dependencyService.Register<IHttpConfig>(new HttpConfig(applicationMetaData, environment));
            dependencyService.Ready = true;
            return dependencyService;
        }

        /// <summary>
        /// Override point for the container type; DevLauncher replaces it for mock runs.
        /// </summary>
        protected virtual IDependencyService CreateDependencyService(LaunchConfiguration configuration)
        {
            return new DependencyServiceCommon(); // Platform implementation of DependencyServiceCommon
        }
    }
}
