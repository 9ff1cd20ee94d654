namespace pribeRel.Services.Dependency.Common.Mock.MockSetup
{
    using pribeRel.Business.Component;
    using pribeRel.Services.Storage.Contract;

    /// <summary>
    /// Keeps the tokens as the real component does; the credential token is the one
    /// <see cref="MockLocalCredentialComponent"/> puts in secure storage from the test case.
    /// </summary>
    public class MockTokenStorageComponent : TokenStorageComponent
    {
        /// <summary>
        /// The parameter names pick the conditional IStorage registrations secureStorage and
        /// memoryStorage.
        /// </summary>
        public MockTokenStorageComponent(IStorage secureStorage, IStorage memoryStorage)
            : base(secureStorage, memoryStorage)
        {
        }
    }
}
