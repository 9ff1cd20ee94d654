/*
 * For a MockLaunchConfiguration, swaps the normal dependency container for a mock one, then seeds
 * its mocks from the chosen test case. Any other configuration gets the base Launcher container.
 * SetupForMock has to be called after Configure, with the container that Configure returned.
 */
using pribeRel.Application.Launcher.Contract;
using pribeRel.Application.Launcher.Contract.Dev;
using pribeRel.Business.Contract.Component;
using pribeRel.Services.Dependency.Common.Mock;
using pribeRel.Services.Dependency.Contract;
using pribeRel.Services.Http.Contract;
using pribeRel.Services.Http.Mock;
using pribeRel.Services.Timer.Contract;
using MockSetup = pribeRel.Services.Dependency.Common.Mock.MockSetup;

namespace pribeRel.Application.Launcher.Dev
{
    public class DevLauncher : Launcher
    {
        protected override IDependencyService CreateDependencyService(LaunchConfiguration configuration)
        {
            if (!(configuration is MockLaunchConfiguration)) {
                return base.CreateDependencyService(configuration);
            }

            var dependencyService = new MockDependencyServiceCommon();
            return dependencyService;
        }

        /// <summary>
        /// Casts the resolved HTTP service, device activity timer and local credential component to
        /// their mock types, so it works only on the container built for a MockLaunchConfiguration.
        /// The HTTP mock's Setup supplies the test case that drives every later step.
        /// </summary>
        public void SetupForMock(IDependencyService dependencyService, MockLaunchConfiguration configuration)
        {
            var testcase = ((MockHttpService) dependencyService.Resolve<IHttpService>()).Setup(configuration.TestcaseId);
            testcase.UseBiometrics = configuration.UseBiometrics;
            var timer = (global::Services.Dependency.Common.Mock.MockSetup.MockDeviceActivityTimer) dependencyService.Resolve<IDeviceActivityTimer>();
            // Converts the test case's seconds to milliseconds, e.g. 30 becomes 30000; zero or a
            // negative value leaves the timer unchanged.
            if (testcase.SessionTimeoutSeconds > 0)
            {
                timer.OverrideSessionTimer(testcase.SessionTimeoutSeconds*1000);
            }
            var local = (MockSetup.MockLocalCredentialComponent) dependencyService.Resolve<ILocalCredentialComponent>();
            // When Prepop is set, the mock credential store is seeded as if the app had been
            // installed before. It is cleared, marked not first run, loaded with the P12
            // credential, given registration details only when Registered is set, and then given
            // earlier-version credentials.
            if (testcase.Prepop)
            {
                local.Clear(); // Clear registered data from the store
                local.FirstRun = false; // Determines whether its first install
                local.Setup(testcase.P12, testcase.P12Password, testcase.CredentialId, testcase.CredentialQualifier);
                if (testcase.Registered)
                {
                    local.Setup(testcase.CredentialToken, testcase.PoiId, testcase.EmailAddress, testcase.UserPassword, testcase.UseBiometrics, testcase.FirstName, testcase.LastName, testcase.DateOfBirth, testcase.DeviceAddress, testcase.IdentityId, testcase.P10, testcase.CorrelationId);
                }
                local.SetupEarlierVersion(testcase.ApplicationVersion, testcase.Access2014Credential, testcase.Access2014CredentialExpiry, testcase.Access2014RefreshCredential);
            }
        }
    }
}
