/*
 * Builds the Efix container and has SimpleInjector verify every registration. It then resolves two
 * unregistered states and checks the device capabilities derived from the test DeviceInfo.
 */
using System.Linq;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Presentation.States;
using Xunit;

namespace pribeRel.Tests
{
    public class CompositionRootTests
    {
        [Fact]
        public void Configure_GivesAContainerInWhichEveryServiceResolves()
        {
            var container = AppContainer.Create();

            AppContainer.Inner(container).Verify();

            // states the presentation resolves by type without registering them
            Assert.NotNull(container.Resolve<PassportState>());
            Assert.NotNull(container.Resolve<SettingsState>());
            Assert.Equal(new[] { DeviceCapability.Fingerprint, DeviceCapability.Camera }, container.Resolve<IDevice>().Capabilities.ToArray());
        }
    }
}
