using System;
using Android.OS;
using Android.Runtime;
using AndroidX.Lifecycle;
using pribeRel.Application.Launcher;
using pribeRel.Application.Launcher.Contract;
using pribeRel.Application.Launcher.Contract.Dev;
using pribeRel.Application.Launcher.Dev;
using pribeRel.Droid.AssetProviders;
using pribeRel.Droid.Navigation;
using pribeRel.Droid.Steps;
using pribeRel.Droid.Steps.FacialVerificationIntro;
using pribeRel.Presentation.Contract;
using pribeRel.Services.Connectivity.Contract;
using pribeRel.Services.Dependency.Contract;
using pribeRel.Services.Log.Contract;
using pribeRel.Services.Log.Droid;
using pribeRel.Services.Notifications.Contract;
using pribeRel.Services.Notifications.Droid;
using pribeRel.Services.Storage.Common;
using pribeRel.Services.Storage.Contract;
using pribeRel.Services.Storage.Droid;
using pribeRel.Services.Uri.Contract;
using pribeRel.Services.Uri.Droid;
using Services.Connectivity.Common;
using ApplicationInfo = pribeRel.Droid.Configuration.ApplicationInfo;
using DeviceInfo = pribeRel.Droid.Configuration.DeviceInfo;
using Environment = pribeRel.Application.Launcher.Contract.Environment;

namespace pribeRel.Droid
{
    /// <summary>
    /// The app's process-wide start: builds the dependency container for the chosen environment, registers the Android
    /// services in it and hooks the navigation orchestrator to the activities' and the process's lifecycle.
    /// The environment comes from the process's environment variables, as a host (or a test run) passes them:
    /// <list type="bullet">
    /// <item>PRIBEREL_ENVIRONMENT — an <see cref="EnvironmentType"/> name (Mock, FTI, UCTC, Efix, Pentest, Production); default Mock;</item>
    /// <item>PRIBEREL_TESTCASE — the Mock environment's test case id; default "default";</item>
    /// <item>PRIBEREL_SERVER_URL — replaces the environment's server URL (its pinned certificates stay), e.g. a server on this machine;</item>
    /// <item>PRIBEREL_BIOMETRICS — true/false: whether the Mock test case uses biometrics; default false.</item>
    /// </list>
    /// </summary>
    public abstract class BaseApplication : Android.App.Application
    {
        /// <summary>
        /// Settings are read once, in OnCreate; changing them later has no effect until the process
        /// restarts.
        /// </summary>
        public const string EnvironmentVariable = "PRIBEREL_ENVIRONMENT";
        public const string TestcaseVariable = "PRIBEREL_TESTCASE";
        public const string ServerUrlVariable = "PRIBEREL_SERVER_URL";
        public const string BiometricsVariable = "PRIBEREL_BIOMETRICS";

        private bool _destroyed;

        protected BaseApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected BaseApplication()
        {
        }

        public IDependencyService DependencyService { get; private set; }

        public bool IsDestroyed() => _destroyed;

        public override void OnTerminate()
        {
            // The flag is set before the base call, so IsDestroyed is already true while the
            // platform tears down. Android calls OnTerminate only in emulated processes.
            _destroyed = true;
            base.OnTerminate();
        }

        public override void OnCreate()
        {
            base.OnCreate();

            // Set first, before any service is built, so Xamarin.Essentials main-thread dispatch
            // goes through the Android main looper.
            Xamarin.Essentials.MainThread.MainLoop = Looper.MainLooper.SynchronizationContext;

            var applicationInfo = new ApplicationInfo(this);
            var deviceInfo = new DeviceInfo(this);
            var environmentType = ReadEnvironmentType();
            var testcaseId = ReadSetting(TestcaseVariable) ?? "default";
            // Only "true", in any case, turns biometrics on; an unset or any other value leaves
            // them off.
            var useBiometrics = string.Equals(ReadSetting(BiometricsVariable), "true", StringComparison.OrdinalIgnoreCase);

            IDependencyService container;
            if (environmentType == EnvironmentType.Mock)
            {
                var configuration = new MockLaunchConfiguration.Builder()
                    .SetApplicationInfo(applicationInfo)
                    .SetDeviceInfo(new MockDeviceInfoWrapper(deviceInfo) { HasBiometricsOverride = useBiometrics ? (bool?)null : false })
                    .SetTestcaseId(testcaseId)
                    .SetUseBiometrics(useBiometrics)
                    .Build();
                var launcher = new DevLauncher();
                var environment = WithServerUrl(EnvironmentFactory.GetEnvironmentDetails(EnvironmentType.Mock, testcaseId, useBiometrics));
                container = launcher.Configure(configuration, new LogConfig(), environment);
                // Mock registers no storages; only the other environments get the storage
                // registrations.
                RegisterPlatformServices(container, registerStorages: false);
                // Runs last, once the platform services are in the container.
                launcher.SetupForMock(container, configuration);
            }
            else
            {
                var configuration = new LaunchConfiguration { ApplicationInfo = applicationInfo, DeviceInfo = deviceInfo };
                var environment = WithServerUrl(EnvironmentFactory.GetEnvironmentDetails(environmentType));
                container = new Launcher().Configure(configuration, new LogConfig(), environment);
                RegisterPlatformServices(container, registerStorages: true);
            }

            // Assigned before StartServices, so the property is already filled while the started
            // services run.
            DependencyService = container;
            StartServices(container);
        }

        /// <summary>The Android services the shared code resolves (registered after Configure, before the first resolve).</summary>
        protected virtual void RegisterPlatformServices(IDependencyService container, bool registerStorages)
        {
            container.Register<Android.App.Application>(this);
            container.Register<ILogger, SerilogLogger>(Scope.Singleton);

            if (registerStorages)
            {
                container.RegisterConditional<IStorage, CommonSecureStorage>("secureStorage", Scope.Singleton);
                container.RegisterConditional<IStorage, FileStorage>("fileStorage", Scope.Singleton);
                container.RegisterConditional<IStorage, MemoryStorage>("memoryStorage", Scope.Singleton);
                container.RegisterConditional<IStorage, LegacySecureStorage>("legacySecureStorage", Scope.Singleton);
                container.Register<ISecureStorage, CommonSecureStorage>(Scope.Singleton);
            }

            container.Register<StepOrchestrator, StepOrchestrator>(Scope.Singleton);
            container.Register<FacialVerificationCaptureActivity, FacialVerificationCaptureLivenessActivity>();
            container.Register<INavigationOrchestrator, NavigationOrchestrator>(Scope.Singleton);
            container.Register<IUriService, UriService>(Scope.Singleton);
            container.Register<ITokenProviderService, TokenProviderService>(Scope.Singleton);
            container.Register<IConnectionMonitor, XamarinConnectionMonitor>(Scope.Singleton);
            container.Register<ICertificateProvider, IProovProdCertificateProvider>(Scope.Singleton);
        }

        /// <summary>
        /// What runs from the start: the navigation orchestrator follows the activities (the current screen, the step each
        /// new screen gets) and the process (foreground/background), which also makes the server event manager; the token
        /// registration manager registers the device's push token once the person is authenticated.
        /// </summary>
        protected virtual void StartServices(IDependencyService container)
        {
            // The cast holds only while INavigationOrchestrator maps to NavigationOrchestrator; an
            // override that registers another implementation makes it throw.
            var orchestrator = (NavigationOrchestrator)container.Resolve<INavigationOrchestrator>();
            RegisterActivityLifecycleCallbacks(orchestrator);
            ProcessLifecycleOwner.Get().Lifecycle.AddObserver(orchestrator);
            // The result is discarded; the call exists only so the manager gets created at start.
            container.Resolve<ITokenRegistrationManager>();
        }

        private static EnvironmentType ReadEnvironmentType()
        {
            var name = ReadSetting(EnvironmentVariable);
            if (name == null)
                return EnvironmentType.Mock;
            // IsDefined rejects numeric strings such as "42", which TryParse accepts. Matching
            // ignores case, so "production" works.
            if (Enum.TryParse<EnvironmentType>(name, true, out var type) && Enum.IsDefined(typeof(EnvironmentType), type))
                return type;
            // An unknown name stops the start instead of falling back to Mock.
            throw new ArgumentException($"{EnvironmentVariable}={name} names no environment; use one of {string.Join(", ", Enum.GetNames(typeof(EnvironmentType)))}.");
        }

        // The server URL replaces the environment's own; the pinned transport certificates stay those of the environment.
        private static Environment WithServerUrl(Environment environment)
        {
            var url = ReadSetting(ServerUrlVariable);
            if (url == null)
                return environment;
            if (!url.EndsWith("/", StringComparison.Ordinal))
                url += "/";
            // A Mock environment keeps its test case, biometrics and fast-forward fields; the
            // other environments keep their type and certificate names.
            return environment is MockEnvironment mock
                ? new MockEnvironment(mock.Type, url, mock.CertName, mock.RenewCertName, mock.TestcaseId, mock.EnableBiometrics, mock.FastForwardToDashboard)
                : new Environment(environment.Type, url, environment.CertName, environment.RenewCertName);
        }

        private static string ReadSetting(string name)
        {
            var value = System.Environment.GetEnvironmentVariable(name);
            // A blank or whitespace-only value counts as unset; other values are trimmed, e.g. "
            // Mock " becomes "Mock".
            return string.IsNullOrWhiteSpace(value) ? null : value.Trim();
        }
    }
}
