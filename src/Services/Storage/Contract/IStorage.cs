/*
 * A string key-value store. ISecureStorage adds no members and only marks a separate kind of
 * store.
 */
namespace pribeRel.Services.Storage.Contract
{
    public interface IStorage
    {
        bool HasKey(string key);

        string GetValue(string key);

        void SetValue(string key, string val);

        void DeleteKey(string key);

        void Clear();
    }

    public interface ISecureStorage : IStorage
    {
    }
}
