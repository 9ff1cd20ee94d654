/*
 * Four empty MockStorage subclasses give the container distinct types to register under separate
 * names; each instance has its own dictionary.
 */
namespace pribeRel.Services.Dependency.Common.Mock.MockSetup
{
    public class MockSecureStorage : MockStorage
    {
    }

    public class MockMemoryStorage : MockStorage
    {
    }

    public class MockFileStorage : MockStorage
    {
    }

    public class MockLegacySecureStorage : MockStorage
    {
    }
}
