/*
 * Moves the three stored Access2014 credential entries to keys suffixed with a qualifier from the
 * factory. Nothing happens unless the credential, its expiry and its refresh credential are all
 * present. Once they have moved, the unsuffixed keys are gone, so a second run does nothing.
 */
namespace Services.Migration.Implementation.Steps
{
    using global::pribeRel.Business.Contract.Component;
    using global::pribeRel.Services.Migration.Contract;
    using global::pribeRel.Services.Storage.Contract;

    public class MigrateCredentialWithQualifierStep : IMigrationStep
    {
        private readonly ISecureStorage _secureStorage;

        private readonly ICredentialQualifierFactory _credentialQualifierFactory;

        public MigrateCredentialWithQualifierStep(ISecureStorage secureStorage, ICredentialQualifierFactory credentialQualifierFactory)
        {
            _secureStorage = secureStorage;
            _credentialQualifierFactory = credentialQualifierFactory;
        }

        public void Update()
        {
            // All three keys must exist; if any is missing, none is moved and the old keys stay as
            // they are.
            if (_secureStorage.HasKey(StorageKey.Access2014Credential.ToString()))
            {
                if (_secureStorage.HasKey(StorageKey.Access2014CredentialExpiry.ToString()))
                {
                    if (_secureStorage.HasKey(StorageKey.Access2014RefreshCredential.ToString()))
                    {
                        // The qualifier is read once so that all three new keys carry the same
                        // suffix.
                        string credentialQualifier = _credentialQualifierFactory.GetCredentialQualifier();

                        string access2014Credential = _secureStorage.GetValue(StorageKey.Access2014Credential.ToString());
                        // String.Format renders the enum member by name, so with a qualifier "X"
                        // the new key is "Access2014CredentialX".
                        _secureStorage.SetValue(
                            string.Format(
                                "{0}{1}",
                                StorageKey.Access2014Credential,
                                credentialQualifier),
                            access2014Credential);

                        string access2014CredentialExpiry = _secureStorage.GetValue(StorageKey.Access2014CredentialExpiry.ToString());
                        _secureStorage.SetValue(
                            string.Format(
                                "{0}{1}",
                                StorageKey.Access2014CredentialExpiry,
                                credentialQualifier),
                            access2014CredentialExpiry);

                        string access2014RefreshCredential = _secureStorage.GetValue(StorageKey.Access2014RefreshCredential.ToString());
                        _secureStorage.SetValue(
                            string.Format(
                                "{0}{1}",
                                StorageKey.Access2014RefreshCredential,
                                credentialQualifier),
                            access2014RefreshCredential);

                        // The old keys are deleted only after all three copies are written; if a
                        // write throws first, the originals are still there for a later run.
                        _secureStorage.DeleteKey(StorageKey.Access2014Credential.ToString());
                        _secureStorage.DeleteKey(StorageKey.Access2014CredentialExpiry.ToString());
                        _secureStorage.DeleteKey(StorageKey.Access2014RefreshCredential.ToString());
                    }
                }
            }
        }
    }
}
