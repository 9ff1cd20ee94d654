/*
 * Hands out per-device credential qualifiers and stores them in secure storage. The current
 * qualifier is stored under one fixed key. Each renewal qualifier is stored under a key built from
 * a correlation id. Getters return the stored value, or create a new GUID and store it if there is
 * none. Setters and the delete only work while the calling thread holds the matching lock. In
 * practice that means they must run inside a command passed to ExecuteCommand.
 */
using System;
using System.Threading;
using pribeRel.Business.Contract.Component;
using pribeRel.Services.Storage.Contract;

namespace pribeRel.Business.Component
{
    /// <summary>
    /// The CredentialQualifierFactory creates and keeps the credential qualifiers
    /// that are held in secure storage on the device.
    /// </summary>
    public class CredentialQualifierFactory : ICredentialQualifierRepository, ICredentialQualifierFactory
    {
        private readonly IStorage _secureStorage;
        /// <summary>
        /// Both locks are static, so every instance shares them and every instance sees the same
        /// storage entries.
        /// </summary>
        private static readonly object CurrentCredentialLock = new object ();
        private static readonly object RenewalCredentialLock = new object ();

        public CredentialQualifierFactory(IStorage secureStorage)
        {
            _secureStorage = secureStorage;
        }

        /// <summary>
        /// The check-then-create runs under the lock, so two concurrent first calls cannot store
        /// two different GUIDs. Returning from inside the lock still releases it.
        /// </summary>
        public string GetCredentialQualifier()
        {
            string credentialQualifier;
            lock (CurrentCredentialLock)
            {
                if (_secureStorage.HasKey(Services.Storage.Contract.StorageKey.CredentialQualifier.ToString()))
                {
                    return _secureStorage.GetValue(Services.Storage.Contract.StorageKey.CredentialQualifier.ToString());
                }

                credentialQualifier = Guid.NewGuid().ToString();
                _secureStorage.SetValue(Services.Storage.Contract.StorageKey.CredentialQualifier.ToString(), credentialQualifier);
            }

            return credentialQualifier;
        }

        public string GetRenewalCredentialQualifier(string correlationId)
        {
            string renewalCredentialQualifier;
            lock (RenewalCredentialLock)
            {
                // The enum name is followed directly by the id. For example, correlationId "abc"
                // gives "RenewalCredentialQualifierabc". A null id formats as empty, which leaves
                // just the enum name.
                string renewalKey =
                    String.Format("{0}{1}", StorageKey.RenewalCredentialQualifier,
                        correlationId);
                
                if (_secureStorage.HasKey(renewalKey))
                {

                    return _secureStorage.GetValue(renewalKey);
                }

                renewalCredentialQualifier = Guid.NewGuid().ToString();
                _secureStorage.SetValue(renewalKey, renewalCredentialQualifier);
            }

            return renewalCredentialQualifier;
        }

        /// <summary>
        /// Takes the current lock and then the renewal lock, so the command can call any setter or
        /// the delete. Any other code that takes both locks should use this same order to avoid
        /// deadlock.
        /// </summary>
        public void ExecuteCommand(Action command)
        {
            lock (CurrentCredentialLock)
            {
                lock (RenewalCredentialLock)
                {
                    command.Invoke();
                }
            }
        }

        public bool SetCredentialQualifier(string credentialQualifier)
        {
            // Monitor.IsEntered is true only when this thread holds the lock. Outside
            // ExecuteCommand the write is skipped and false is returned.
            if (Monitor.IsEntered(CurrentCredentialLock))
            {
                _secureStorage.SetValue(StorageKey.CredentialQualifier.ToString(), credentialQualifier);
                return true;
            }

            return false;
        }

        public bool SetRenewalCredentialQualifier(string renewalCredentialQualifier, string correlationId)
        {
            if (Monitor.IsEntered(RenewalCredentialLock))
            {
                string renewalKey =
                    String.Format("{0}{1}", StorageKey.RenewalCredentialQualifier,
                        correlationId);
                _secureStorage.SetValue(renewalKey, renewalCredentialQualifier);
                return true;
            }

            return false;
        }

        public bool DeleteRenewalQualifier(string correlationId)
        {
            if (Monitor.IsEntered(RenewalCredentialLock))
            {
                string renewalKey =
                    String.Format("{0}{1}", StorageKey.RenewalCredentialQualifier,
                        correlationId);
                _secureStorage.DeleteKey(renewalKey);
                return true;
            }

            return false;
        }
    }
}
