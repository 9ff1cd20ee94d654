/*
 * Builds dependency containers for tests through the app's own launchers, then registers the
 * services the Android platform would supply, using fixed test implementations. Create runs
 * Launcher.Configure for the Efix environment, adds the named storages, then calls
 * RegisterPlatform. With withServer it uses ServerLauncher, whose dependency service routes HTTP
 * to Server; each test fills that server's routes. CreateMock goes through DevLauncher and the
 * Mock environment, and registers the platform services before SetupForMock. Inner reaches the
 * SimpleInjector container by reflection, so tests can verify it directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using pribeRel.Application.Launcher;
using pribeRel.Application.Launcher.Contract;
using pribeRel.Application.Launcher.Contract.Dev;
using pribeRel.Application.Launcher.Dev;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Services.Connectivity.Contract;
using pribeRel.Services.Dependency.Common;
using pribeRel.Services.Dependency.Contract;
using pribeRel.Services.Dependency.SimpleInjector;
using pribeRel.Services.Http.Contract;
using pribeRel.Services.Http.Contract.Behaviours;
using pribeRel.Services.Http.Implementation.Behaviours;
using pribeRel.Services.Log.Contract;
using pribeRel.Services.Notifications.Contract;
using pribeRel.Services.Storage.Contract;
using pribeRel.Services.Uri.Contract;
using pribeRel.Services.Uri.Droid;

namespace pribeRel.Tests
{
    /// <summary>
    /// The app's container as Launcher.Configure builds it, with the services the Android platform registers
    /// supplied here; with a server, the HTTP service answers from the test's routes instead of the network.
    /// </summary>
    public static class AppContainer
    {
        /// <summary>
        /// Fixed application info; FilesDirectory is the system temp folder, so files written there
        /// land outside the test project.
        /// </summary>
        public class AppInfo : IApplicationInfo
        {
            public string Name => "pribeRel";
            public string Version => "1.9.0";
            public string BuildDate => null;
            public string FilesDirectory => System.IO.Path.GetTempPath();
        }

        /// <summary>
        /// Reports fingerprint and camera; the composition-root test expects these back from
        /// IDevice as Fingerprint and Camera, in that order.
        /// </summary>
        public class DeviceInfo : IDeviceInfo
        {
            public string PlatformType => "Android";
            public string RuntimeType => "Xamarin";
            public string RuntimeVersion => "14";
            public string FormFactorType => "Mobile";
            public IEnumerable<DeviceCapabilityInfo> Capabilities => new[] { DeviceCapabilityInfo.BiometricFingerprint, DeviceCapabilityInfo.Camera };
            public string Name => "Test device";
            public string Manufacturer => "Test";
            public string Model => "Test";
        }

        /// <summary>
        /// Four empty MemoryStorage subclasses, one per conditional storage name, so each name is
        /// registered to its own type as its own singleton.
        /// </summary>
        public class SecureStorage : MemoryStorage { }
        public class FileStorage : MemoryStorage { }
        public class MemoryOnlyStorage : MemoryStorage { }
        public class LegacySecureStorage : MemoryStorage { }

        /// <summary>
        /// Returns a fixed push token with notifications enabled; unenrolling does nothing.
        /// </summary>
        private class PushTokens : ITokenProviderService
        {
            public string CurrentToken => "push-token";
            public string TokenProvider => "Google";
            public bool NotificationsEnabled => true;
            public void UnenrollFromNotifications() { }
        }

        /// <summary>
        /// Always reports an internet connection; handlers added to NetworkChanged are discarded,
        /// so no change is ever raised.
        /// </summary>
        private class ConnectionMonitor : IConnectionMonitor
        {
            public NetworkState CurrentState => NetworkState.Internet;
            public event HandleNetworkChange NetworkChanged { add { } remove { } }
        }

        /// <summary>
        /// Finishes every navigation at once with no error, and starts with the app in the
        /// foreground.
        /// </summary>
        private class NavigationOrchestrator : INavigationOrchestrator
        {
            public ObservableProperty<bool> AppInBackground { get; } = new ObservableProperty<bool>(false);
            public void NavigateTo(TransitionIntent transition, Action<TransitionIntent, Exception> onCompletion) => onCompletion(transition, null);
        }

        /// <summary>A server that answers each request from the first route that takes it.</summary>
        public class Server : IHttpService
        {
            /// <summary>
            /// Tried in insertion order for each request; a route returns null to pass the request
            /// on to the next one.
            /// </summary>
            public List<Func<HttpRequestMessage, string, HttpResponseMessage>> Routes { get; } = new List<Func<HttpRequestMessage, string, HttpResponseMessage>>();
            /// <summary>
            /// Every request received, in order of arrival; tests index into it, for example the
            /// first request sent.
            /// </summary>
            public List<HttpRequestMessage> Requests { get; } = new List<HttpRequestMessage>();

            public async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request)
            {
                // The body is read once, before routing, so each route gets it as a string; a
                // request with no content gives null.
                var body = request.Content == null ? null : await request.Content.ReadAsStringAsync();
                Requests.Add(request);
                // Select is lazy, so no route after the first non-null answer is called. If no
                // route answers, the reply is a 404 with an empty body.
                var response = Routes.Select(route => route(request, body)).FirstOrDefault(it => it != null)
                    ?? new HttpResponseMessage(HttpStatusCode.NotFound) { Content = new StringContent("") };
                // Every response gets the current UTC time as its Date header, the unrouted 404
                // included.
                response.Headers.Date = DateTimeOffset.UtcNow;
                return response;
            }

            /// <summary>
            /// When given, location becomes a relative Location URI, so routes can answer with a
            /// bare path.
            /// </summary>
            public static HttpResponseMessage Json(HttpStatusCode status, string json, string location = null)
            {
                var response = new HttpResponseMessage(status) { Content = new StringContent(json, Encoding.UTF8, "application/json") };
                if (location != null)
                    response.Headers.Location = new Uri(location, UriKind.Relative);
                return response;
            }
        }

        /// <summary>
        /// The same as Launcher except that it creates ServerDependencyService.
        /// </summary>
        private class ServerLauncher : Launcher
        {
            protected override IDependencyService CreateDependencyService(LaunchConfiguration configuration) => new ServerDependencyService();
        }

        private class ServerDependencyService : DependencyServiceCommon
        {
            /// <summary>
            /// Overrides the HTTP registrations. DateTimeSynchronisationBehaviour is the only
            /// post-response behaviour, and IHttpService resolves to Server with request scope.
            /// </summary>
            protected override void RegisterHttpServices()
            {
                RegisterCollection<PostResponseBehaviour>(new[] { typeof(DateTimeSynchronisationBehaviour) });
                Register<IHttpService, Server>(Scope.Request);
            }
        }

        /// <summary>The container of the Efix environment; with withServer, its HTTP service is a <see cref="Server"/>.</summary>
        public static IDependencyService Create(bool withServer = false)
        {
            // Either launcher builds the Efix environment; only the HTTP registrations differ
            // between them.
            var launcher = withServer ? new ServerLauncher() : new Launcher();
            var configuration = new LaunchConfiguration { ApplicationInfo = new AppInfo(), DeviceInfo = new DeviceInfo() };
            var container = launcher.Configure(configuration, new LogConfig(), EnvironmentFactory.GetEnvironmentDetails(EnvironmentType.Efix));
            // Storages are added after Configure, one keyed registration per name, each a
            // singleton; ISecureStorage is mapped to SecureStorage separately.
            container.RegisterConditional<IStorage, SecureStorage>("secureStorage", Scope.Singleton);
            container.RegisterConditional<IStorage, FileStorage>("fileStorage", Scope.Singleton);
            container.RegisterConditional<IStorage, MemoryOnlyStorage>("memoryStorage", Scope.Singleton);
            container.RegisterConditional<IStorage, LegacySecureStorage>("legacySecureStorage", Scope.Singleton);
            container.Register<ISecureStorage, SecureStorage>(Scope.Singleton);
            RegisterPlatform(container);
            return container;
        }

        /// <summary>The Mock environment's container as DevLauncher builds it, set up for the test case (the mock set-up brings its own storages).</summary>
        public static IDependencyService CreateMock(string testcase)
        {
            // Biometrics are switched off, and DeviceInfo is wrapped for the mock device set-up.
            var configuration = new MockLaunchConfiguration.Builder().SetApplicationInfo(new AppInfo())
                .SetDeviceInfo(new MockDeviceInfoWrapper(new DeviceInfo())).SetTestcaseId(testcase).SetUseBiometrics(false).Build();
            var launcher = new DevLauncher();
            var container = launcher.Configure(configuration, new LogConfig(), EnvironmentFactory.GetEnvironmentDetails(EnvironmentType.Mock, testcase));
            // Platform services are registered before SetupForMock, so the mock set-up runs
            // against a container that already holds them.
            RegisterPlatform(container);
            launcher.SetupForMock(container, configuration);
            return container;
        }

        private static void RegisterPlatform(IDependencyService container)
        {
            container.Register<ILogger, TestLogger>(Scope.Singleton);
            container.Register<IUriService, UriService>(Scope.Singleton);
            container.Register<ITokenProviderService, PushTokens>(Scope.Singleton);
            container.Register<IConnectionMonitor, ConnectionMonitor>(Scope.Singleton);
            container.Register<INavigationOrchestrator, NavigationOrchestrator>(Scope.Singleton);
        }

        /// <summary>
        /// Reads the non-public instance field named Container from DependencyServiceContainer;
        /// GetValue needs the passed service to be an instance of that type.
        /// </summary>
        public static SimpleInjector.Container Inner(IDependencyService container) =>
            (SimpleInjector.Container)typeof(DependencyServiceContainer)
                .GetField("Container", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(container);
    }
}
