/*
 * Registers test doubles with the dependency container by overriding two registration hooks of
 * DependencyServiceCommon. HTTP calls are served by MockHttpService with MockProcessor, and
 * MockDateTimeSynchronisationBehaviour is the only post-response behaviour registered. Credential,
 * OpenId, token, timer and storage services map to mock types. The device registration, migration
 * and credential replacer services stay on their regular classes. Every registration here is
 * marked Scope.Transient.
 */
namespace pribeRel.Services.Dependency.Common.Mock
{
    using pribeRel.Services.Dependency.Common.Mock.MockSetup;
    using pribeRel.Business;
    using pribeRel.Business.Component;
    using pribeRel.Business.Contract.Component;
    using pribeRel.Services.Dependency.Contract;
    using pribeRel.Services.Http.Contract;
    using pribeRel.Services.Http.Contract.Behaviours;
    using pribeRel.Services.Http.Mock;
    using pribeRel.Services.Http.Mock.Behaviours;
    using pribeRel.Services.Migration;
    using pribeRel.Services.Migration.Contract;
    using pribeRel.Services.Storage.Contract;
    using pribeRel.Services.Timer.Contract;
    using global::Services.Dependency.Common.Mock.MockSetup;


    public class MockDependencyServiceCommon : DependencyServiceCommon
    {
        protected override void RegisterHttpServices()
        {
            Register<MockProcessor, MockProcessor>(Scope.Transient);
            RegisterCollection<PostResponseBehaviour>(new[] { typeof(MockDateTimeSynchronisationBehaviour) });
            Register<IHttpService, MockHttpService>(Scope.Transient);
        }

        protected override void RegisterOverridableComponents()
        {
            // The concrete class is registered as itself because MockLocalCredentialComponent asks
            // for LocalCredentialComponent in its constructor and forwards to it, while
            // ILocalCredentialComponent resolves to the mock.
            Register<LocalCredentialComponent, LocalCredentialComponent>(Scope.Transient);
            Register<IDeviceRegistrationComponent, DeviceRegistrationComponent>(Scope.Transient);
            Register<ILocalCredentialComponent, MockLocalCredentialComponent>(Scope.Transient);
            Register<IOpenIdComponent, MockOpenIdComponent>(Scope.Transient);
            Register<ITokenStorageComponent, MockTokenStorageComponent>(Scope.Transient);
            Register<ITokenServiceComponent, MockTokenServiceComponent>(Scope.Transient);
            Register<IMigrationHandler, MigrationHandler>(Scope.Transient);
            Register<ICredentialReplacer, CredentialReplacer>(Scope.Transient);
            Register<IDeviceActivityTimer, MockDeviceActivityTimer>(Scope.Transient);
            // Four IStorage implementations are registered under different names; two of those
            // names match the secureStorage and fileStorage parameter names in
            // MockLocalCredentialComponent's constructor.
            RegisterConditional<IStorage, MockSecureStorage>("secureStorage", Scope.Transient);
            RegisterConditional<IStorage, MockFileStorage>("fileStorage", Scope.Transient);
            RegisterConditional<IStorage, MockMemoryStorage>("memoryStorage", Scope.Transient);
            RegisterConditional<IStorage, MockLegacySecureStorage>("legacySecureStorage", Scope.Transient);
            // ISecureStorage also resolves to MockSecureStorage, but each MockStorage instance
            // keeps its own dictionary, so values written through one instance are not seen by
            // another.
            Register<ISecureStorage, MockSecureStorage>(Scope.Transient);
        }

    }
}
