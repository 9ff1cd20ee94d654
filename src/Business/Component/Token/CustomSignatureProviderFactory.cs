using Microsoft.IdentityModel.Tokens;

namespace pribeRel.Business.Component.Token
{
    /// <summary>
    /// The <see cref="CryptoProviderFactory"/> that checks the signatures of the tokens the app validates:
    /// the identity token of the OpenID server and the app's own assertions, RSA signatures made with
    /// the device's X.509 credential. On .NET the RSA signature providers of the base factory verify
    /// them over the certificate's public key, so it takes them as they are.
    /// </summary>
    public class CustomSignatureProviderFactory : CryptoProviderFactory
    {
    }
}
