/*
 * Defines the crypto layer's coded exception and maps each CryptoExceptionCode to fixed English
 * text. The enum-based constructor uses the code's name as the code string and its mapped text as
 * the description.
 */
using pribeRel.Core.Exceptions;

namespace pribeRel.Services.Crypto.Contract
{
    public class CryptoException : CodedException
    {
        public CryptoException(string code, string description) : base(code, "", description)
        {
        }

        public CryptoException(string code, string description, System.Exception exception) : base(code, "", description, exception)
        {
        }

        public CryptoException(CryptoExceptionCode code) : base(code.ToString(), "", code.GetDescription())
        {
        }
    }

    public static class Extensions
    {
        public static string GetDescription(this CryptoExceptionCode code)
        {
            // Codes without a case here, such as CRY000005, fall through to the default text.
            switch (code)
            {
                case CryptoExceptionCode.CRY000001:
                    return "Password is missing";
                case CryptoExceptionCode.CRY000002:
                    return "Password is incorrect";
                case CryptoExceptionCode.CRY000003:
                    return "Certificate does not exist in secure storage";
                case CryptoExceptionCode.CRY000004:
                    return "Unable to create pkcs12 certificate";
                case CryptoExceptionCode.CRY000006:
                    return "Unable to create certificate signing request";
                case CryptoExceptionCode.CRT000001:
                    return "Missing private key when X509 is hydrated from P12.";
                default:
                    return "Crypto: Unknown exception code";
            }
        }
    }
}
