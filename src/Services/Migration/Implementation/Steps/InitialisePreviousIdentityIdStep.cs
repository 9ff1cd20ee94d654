/*
 * Fills the PreviousIdentityId storage entry once, if it is missing. It copies the IdentityId
 * entry if there is one; otherwise it parses an identity id out of a registered device's address.
 * If neither works, it stores a placeholder. An existing PreviousIdentityId entry is never
 * overwritten, so running the step again changes nothing.
 */
namespace Services.Migration.Implementation.Steps
{
    using System.Text.RegularExpressions;
    using global::pribeRel.Business.Contract.Common.Application;
    using global::pribeRel.Services.Storage.Contract;
    using global::pribeRel.Services.Migration;

    public class InitialisePreviousIdentityIdStep : MigrationStep
    {
        private readonly IStorage _secureStorage;

        private readonly IDevice _device;

        public InitialisePreviousIdentityIdStep(IStorage secureStorage, IDevice device)
        {
            _secureStorage = secureStorage;
            _device = device;
        }

        public override void Update()
        {
            if (!_secureStorage.HasKey(StorageKey.PreviousIdentityId.ToString()))
            {
                // A stored IdentityId wins over the device address and is copied unchanged,
                // without checking that it is numeric.
                if (_secureStorage.HasKey(StorageKey.IdentityId.ToString()))
                {
                    _secureStorage.SetValue(StorageKey.PreviousIdentityId.ToString(), _secureStorage.GetValue(StorageKey.IdentityId.ToString()));
                }
                else
                {
                    if (_device.IsRegistered)
                    {
                        // The greedy group takes everything between "identities/" and the last
                        // "/devices"; for "/api/v2/identities/42/devices" it yields "42".
                        Regex regex = new Regex(@"\/api\/v2\/identities\/(.*)\/devices");
                        Match match = regex.Match(_device.DeviceAddress);

                        long previousIdentityId;
                        // The captured text must parse as a long, so an address such as
                        // "/api/v2/identities/abc/devices" falls through to the placeholder, while
                        // the stored value is the captured text itself.
                        if (match.Groups[0].Success && long.TryParse(match.Groups[1].Value, out previousIdentityId))
                        {
                            _secureStorage.SetValue(StorageKey.PreviousIdentityId.ToString(), match.Groups[1].Value);
                        }
                        else
                        {
                            // The placeholder is the key's own name, so later checks see the key
                            // as present.
                            _secureStorage.SetValue(StorageKey.PreviousIdentityId.ToString(), StorageKey.PreviousIdentityId.ToString());
                        }
                    }
                    else
                    {
                        _secureStorage.SetValue(StorageKey.PreviousIdentityId.ToString(), StorageKey.PreviousIdentityId.ToString());
                    }
                }
            }
        }
    }
}
