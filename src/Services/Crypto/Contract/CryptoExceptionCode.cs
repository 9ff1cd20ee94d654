/*
 * Numeric values of the crypto error codes used with CryptoException.
 */
namespace pribeRel.Services.Crypto.Contract
{
    public enum CryptoExceptionCode
    {
        /// <summary>
        /// Later members count up from zero: CRY000006 is 5 and CRT000001 is 6.
        /// </summary>
        CRY000001 = 0,
        CRY000002,
        CRY000003,
        CRY000004,
        CRY000005,
        CRY000006,
        CRT000001
    }
}
