using pribeRel.Business.Contract.Common;
using System;

namespace pribeRel.Business.Common
{
    /// <summary>
    /// the <see cref="CertificateExpiryValidator"/> tells whether a certificate valid until a given
    /// date and time (its NotAfter, which is still a valid instant) has expired at another.
    /// </summary>
    public class CertificateExpiryValidator : IDateTimeExpiryValidator
    {
        public bool HasExpired(DateTime valid, DateTime now)
        {
            // Strict comparison: at exactly the NotAfter instant the certificate has not expired
            // yet.
            return now > valid;
        }
    }
}
