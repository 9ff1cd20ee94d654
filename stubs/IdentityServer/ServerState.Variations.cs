// Stand-in for the identity server's variations (changes of an identity's details): the change of email address, whose
// new address gets a code (printed, as the registration's) that the person types to confirm it.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace IdentityServer
{
    /// <summary>A change of an identity's email address.</summary>
    public class EmailVariation
    {
        public string Id { get; set; }

        public string IdentityId { get; set; }

        /// <summary>The new address waiting for its code, or null before one is submitted.</summary>
        public string NewEmail { get; set; }

        public string Code { get; set; }

        public int WrongCodes { get; set; }

        /// <summary>Open, Verified or Cancelled.</summary>
        public string Status { get; set; }

        public string Path => "/api/v1/identities/" + IdentityId + "/variations/email/" + Id;
    }

    public partial class ServerState
    {
        private readonly Dictionary<string, EmailVariation> _emailVariations = new Dictionary<string, EmailVariation>();

        public EmailVariation StartEmailVariation(Identity identity)
        {
            var variation = new EmailVariation { Id = NewId(), IdentityId = identity.Id, Status = "Open" };
            lock (_coreLock)
            {
                _emailVariations[variation.Id] = variation;
            }

            return variation;
        }

        public EmailVariation FindEmailVariation(string identityId, string variationId)
        {
            lock (_coreLock)
            {
                return variationId != null && _emailVariations.TryGetValue(variationId, out var variation) && variation.IdentityId == identityId
                    ? variation
                    : null;
            }
        }

        /// <summary>Takes the new address and sends (prints) its code.</summary>
        public void SubmitNewEmail(EmailVariation variation, string email)
        {
            lock (_coreLock)
            {
                variation.NewEmail = email.Trim();
                SendVariationCode(variation);
            }
        }

        /// <summary>Sends (prints) a new code to the new address; false when none waits for one.</summary>
        public bool ResendVariationCode(EmailVariation variation)
        {
            lock (_coreLock)
            {
                if (variation.Status != "Open" || variation.NewEmail == null)
                {
                    return false;
                }

                SendVariationCode(variation);
                return true;
            }
        }

        /// <summary>
        /// Checks the code for the new address: the right one changes the identity's email; a wrong one is counted and the
        /// third voids the code (the new address must be submitted again).
        /// </summary>
        public EmailVerificationOutcome VerifyNewEmail(EmailVariation variation, string code)
        {
            lock (_coreLock)
            {
                if (variation.Status != "Open" || variation.Code == null)
                {
                    return EmailVerificationOutcome.NotWaiting;
                }

                if (code == null || code.Trim() != variation.Code)
                {
                    variation.WrongCodes++;
                    if (variation.WrongCodes < MaxWrongCodes)
                    {
                        return EmailVerificationOutcome.WrongCode;
                    }

                    variation.Code = null;
                    variation.NewEmail = null;
                    return EmailVerificationOutcome.TooManyAttempts;
                }

                variation.Status = "Verified";
                variation.Code = null;
                ChangeEmail(FindIdentity(variation.IdentityId), variation.NewEmail);
                return EmailVerificationOutcome.Verified;
            }
        }

        /// <summary>Drops the new address waiting for its code: the variation waits for an address again.</summary>
        public void CancelNewEmail(EmailVariation variation)
        {
            lock (_coreLock)
            {
                if (variation.Status == "Open")
                {
                    variation.NewEmail = null;
                    variation.Code = null;
                    variation.WrongCodes = 0;
                }
            }
        }

        private void SendVariationCode(EmailVariation variation)
        {
            variation.Code = RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6");
            variation.WrongCodes = 0;
            Output.WriteLine($"email code for {variation.NewEmail}: {variation.Code}");
        }
    }
}
