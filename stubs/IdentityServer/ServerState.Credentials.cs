// Stand-in for the identity server's credential store and token service: the device credentials it issued (X.509
// certificates from its own CA, see CertificateAuthority.cs), the renewals it asked for, and the tokens it signs with its
// own RSA key (published as the OpenID JWKS): credential tokens (sub = identity id, claim
// urn:priberel.gov.au:credentialId), OpenID identity and access tokens. It checks the tokens it issued and the
// assertions a device signs with its credential (x5c), for the endpoints that ask for them.
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text.Json;
using Microsoft.IdentityModel.Tokens;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using BcCertificate = Org.BouncyCastle.X509.X509Certificate;

namespace IdentityServer
{
    /// <summary>A credential the stand-in issued to a device of an identity.</summary>
    public class Credential
    {
        public string Id { get; set; }

        public string IdentityId { get; set; }

        public BcCertificate Certificate { get; set; }

        /// <summary>The certificate as the app gets it (the P7): base64 DER.</summary>
        public string P7 { get; set; }

        public string Token { get; set; }

        public DateTime IssuedAt { get; set; }

        public bool Revoked { get; set; }

        /// <summary>The credential this one renews (null for a first credential).</summary>
        public string ReplacesId { get; set; }

        /// <summary>The correlation id of the renewal that issued it (null for a first credential).</summary>
        public string CorrelationId { get; set; }
    }

    public partial class ServerState
    {
        public const string CredentialIdClaim = "urn:priberel.gov.au:credentialId";
        public const string CredentialsPath = "/api/v1/credentials/x509s";

        /// <summary>The audience the app gives its OpenID assertions (004 OpenIdComponent).</summary>
        public const string TokenEndpointAudience = "https://pribeRel.gov.au/connect/token";

        private const string TokenUseClaim = "token_use";
        private const string AccessTokenScope = "openid";

        private readonly object _credentialLock = new object();
        private readonly CertificateAuthority _certificateAuthority = new CertificateAuthority();
        private readonly RsaSecurityKey _tokenKey = new RsaSecurityKey(RSA.Create(2048)) { KeyId = Guid.NewGuid().ToString("N") };
        private readonly Dictionary<string, Credential> _credentials = new Dictionary<string, Credential>();
        private readonly Dictionary<string, CredentialTask> _credentialTasks = new Dictionary<string, CredentialTask>();
        private readonly Dictionary<string, string> _renewalRequests = new Dictionary<string, string>();
        private readonly Dictionary<string, DateTime> _usedAssertionIds = new Dictionary<string, DateTime>();

        /// <summary>The CA that issues the device credentials.</summary>
        public CertificateAuthority CertificateAuthority => _certificateAuthority;

        /// <summary>How long an issued certificate is valid.</summary>
        public TimeSpan CredentialLifetime { get; set; } = TimeSpan.FromDays(730);

        /// <summary>How long an OpenID access or identity token is valid.</summary>
        public TimeSpan AccessTokenLifetime { get; set; } = TimeSpan.FromHours(1);

        /// <summary>The key the server signs its tokens with (RS256, with its key id).</summary>
        public RsaSecurityKey TokenSigningKey => _tokenKey;

        /// <summary>The credential with that id, or null.</summary>
        public Credential FindCredential(string credentialId)
        {
            lock (_credentialLock)
            {
                return credentialId != null && _credentials.TryGetValue(credentialId, out var credential) ? credential : null;
            }
        }

        /// <summary>The identity's credentials that are not revoked, newest last.</summary>
        public IReadOnlyList<Credential> ActiveCredentialsOf(string identityId)
        {
            lock (_credentialLock)
            {
                return _credentials.Values.Where(c => c.IdentityId == identityId && !c.Revoked).OrderBy(c => c.IssuedAt).ToList();
            }
        }

        /// <summary>
        /// Issues a credential to the identity for the (verified) certification request: a new credential id, which is
        /// also the certificate's serial number, the certificate signed by the CA and the credential token.
        /// </summary>
        public Credential IssueCredential(string identityId, Pkcs10CertificationRequest request, string replacesId = null, string correlationId = null)
        {
            var id = Guid.NewGuid().ToString("N");
            var now = DateTime.UtcNow;
            var certificate = _certificateAuthority.Issue(request, new BigInteger(id, 16), now.AddMinutes(-5), now.Add(CredentialLifetime));
            var credential = new Credential
            {
                Id = id,
                IdentityId = identityId,
                Certificate = certificate,
                P7 = Convert.ToBase64String(certificate.GetEncoded()),
                IssuedAt = now,
                ReplacesId = replacesId,
                CorrelationId = correlationId,
                Token = CreateToken(null, null, new[]
                {
                    new Claim("sub", identityId),
                    new Claim(CredentialIdClaim, id),
                    new Claim(TokenUseClaim, "credential")
                }, now, now.Add(CredentialLifetime))
            };

            lock (_credentialLock)
            {
                _credentials[id] = credential;
            }

            Output.WriteLine($"credential {id} issued to identity {identityId}" + (replacesId == null ? "" : $", renewing {replacesId}"));
            return credential;
        }

        /// <summary>Revokes the credential: its certificate and credential token are no longer accepted.</summary>
        public bool RevokeCredential(string credentialId)
        {
            lock (_credentialLock)
            {
                if (!_credentials.TryGetValue(credentialId, out var credential) || credential.Revoked)
                {
                    return false;
                }

                credential.Revoked = true;
            }

            Output.WriteLine($"credential {credentialId} revoked");
            return true;
        }

        /// <summary>
        /// Asks the device holding the credential to renew it: queues a CredentialRenewalRequired event whose
        /// IssueStatement link leads to the credential's issue statement. Takes a credential id, or an identity id for
        /// the identity's newest credential. The correlation id of the event, or null when there is no such credential
        /// that is not revoked.
        /// </summary>
        public string RequestCredentialRenewal(string credentialOrIdentityId)
        {
            var credential = FindCredential(credentialOrIdentityId) ?? ActiveCredentialsOf(credentialOrIdentityId).LastOrDefault();
            if (credential == null || credential.Revoked)
            {
                return null;
            }

            var credentialId = credential.Id;
            var correlationId = Guid.NewGuid().ToString("N");
            lock (_credentialLock)
            {
                _renewalRequests[correlationId] = credentialId;
            }

            QueueDeviceEvent(credential.IdentityId, credentialId, "CredentialRenewalRequired", correlationId, new[]
            {
                new EventLink(CredentialsPath + "/" + credentialId + "/issueStatement", "get", "Credential", "IssueStatement")
            });
            Output.WriteLine($"renewal of credential {credentialId} asked for (correlation id {correlationId})");
            return correlationId;
        }

        /// <summary>
        /// The credential a renewal with that correlation id renews, when the server asked for it; null otherwise.
        /// </summary>
        internal string RenewalRequestedFor(string correlationId)
        {
            lock (_credentialLock)
            {
                return correlationId != null && _renewalRequests.TryGetValue(correlationId, out var credentialId) ? credentialId : null;
            }
        }

        /// <summary>The credential the renewal with that correlation id issued, or null.</summary>
        internal Credential RenewedCredential(string correlationId)
        {
            lock (_credentialLock)
            {
                return _credentials.Values.FirstOrDefault(c => c.CorrelationId == correlationId);
            }
        }

        /// <summary>
        /// The identity id of a credential token the server issued, whose credential is not revoked; null when the token
        /// is no such token (Credential and AccountAssured links).
        /// </summary>
        public string IdentityIdForCredentialToken(string token)
        {
            return CredentialOfCredentialToken(token)?.IdentityId;
        }

        /// <summary>
        /// The credential (its Id and IdentityId) of a credential token the server issued, when the credential is not
        /// revoked; null when the token is no such token.
        /// </summary>
        public Credential CredentialOfCredentialToken(string token)
        {
            var principal = ValidateServerToken(token, "credential");
            var credential = FindCredential(principal?.FindFirst(CredentialIdClaim)?.Value);
            if (credential == null || credential.Revoked || credential.IdentityId != principal.FindFirst("sub")?.Value)
            {
                return null;
            }

            return credential;
        }

        /// <summary>
        /// The identity id of an OpenID access token the server issued and that has not expired; null when the token is
        /// no such token (Bearer and Nonrepudiable links). It stays valid until it expires, also after its credential is
        /// renewed and revoked.
        /// </summary>
        public string IdentityIdForAccessToken(string token)
        {
            return ValidateServerToken(token, "access")?.FindFirst("sub")?.Value;
        }

        /// <summary>
        /// The identity id of an assertion a device signed with its credential (Repudiable links: 004
        /// TokenServiceComponent.CreateAssertion, iss = https://app.example/{credentialId}, sub = identity id, x5c =
        /// the credential's certificate), when the credential is one the server issued to that identity and not revoked;
        /// null otherwise. The audience is the app's server URL, which is not checked. The app keeps such an assertion
        /// and sends it again until it is about to expire, so it may be used more than once.
        /// </summary>
        public string IdentityIdForAssertion(string token)
        {
            var assertion = ValidateDeviceAssertion(token, null, false, out _);
            return assertion != null && assertion.Subject == assertion.Credential.IdentityId ? assertion.Subject : null;
        }

        /// <summary>A JWT signed with the server's key.</summary>
        internal string CreateToken(string issuer, string audience, IEnumerable<Claim> claims, DateTime notBefore, DateTime expires)
        {
            var allClaims = claims.ToList();
            allClaims.Add(new Claim("jti", Guid.NewGuid().ToString("N")));
            allClaims.Add(new Claim("iat", EpochTime.GetIntDate(notBefore).ToString(), ClaimValueTypes.Integer64));
            var token = new JwtSecurityToken(issuer, audience, allClaims, notBefore, expires,
                new SigningCredentials(_tokenKey, SecurityAlgorithms.RsaSha256));
            return new JwtSecurityTokenHandler().WriteToken(token);
        }

        /// <summary>The server's token with that use (credential, access), checked: signature, lifetime; null otherwise.</summary>
        private ClaimsPrincipal ValidateServerToken(string token, string tokenUse)
        {
            if (string.IsNullOrWhiteSpace(token))
            {
                return null;
            }

            var handler = new JwtSecurityTokenHandler { MapInboundClaims = false };
            try
            {
                var principal = handler.ValidateToken(token, new TokenValidationParameters
                {
                    IssuerSigningKey = _tokenKey,
                    ValidateIssuerSigningKey = true,
                    RequireSignedTokens = true,
                    RequireExpirationTime = true,
                    ValidateLifetime = true,
                    ValidateIssuer = false,
                    ValidateAudience = false,
                    ClockSkew = TimeSpan.FromMinutes(2)
                }, out _);
                return principal.FindFirst(TokenUseClaim)?.Value == tokenUse ? principal : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// A JWT a device signed with its credential, checked: the certificate in its x5c header is one the server's CA
        /// issued, in its validity period, of a credential that is not revoked; the token is signed with its key, its
        /// issuer is the client id https://app.example/{credentialId} of that credential, its audience (when given) and
        /// lifetime are right, and, for a one-time assertion (the OpenID grant), its id (jti) was not used before. Null,
        /// with the reason, when it is not.
        /// </summary>
        internal DeviceAssertion ValidateDeviceAssertion(string token, string audience, bool oneTime, out string reason)
        {
            reason = null;
            var handler = new JwtSecurityTokenHandler { MapInboundClaims = false };
            if (string.IsNullOrWhiteSpace(token) || !handler.CanReadToken(token))
            {
                reason = "not a JWT";
                return null;
            }

            JwtSecurityToken jwt;
            try
            {
                jwt = handler.ReadJwtToken(token);
            }
            catch (Exception)
            {
                reason = "not a JWT";
                return null;
            }

            var credential = CredentialOfCertificate(jwt.Header, out reason);
            if (credential == null)
            {
                return null;
            }

            var clientId = ClientIdOf(credential.Id);
            var certificate = System.Security.Cryptography.X509Certificates.X509CertificateLoader.LoadCertificate(credential.Certificate.GetEncoded());
            ClaimsPrincipal principal;
            try
            {
                principal = handler.ValidateToken(token, new TokenValidationParameters
                {
                    IssuerSigningKey = new X509SecurityKey(certificate),
                    ValidateIssuerSigningKey = true,
                    RequireSignedTokens = true,
                    RequireExpirationTime = true,
                    ValidateLifetime = true,
                    ClockSkew = TimeSpan.FromMinutes(2),
                    ValidIssuer = clientId,
                    ValidateIssuer = true,
                    ValidAudience = audience,
                    ValidateAudience = audience != null
                }, out _);
            }
            catch (Exception exception)
            {
                reason = "the assertion does not check out: " + exception.Message.Split('\n')[0].Trim();
                return null;
            }

            var jti = principal.FindFirst("jti")?.Value;
            if (!oneTime)
            {
                return new DeviceAssertion(credential, clientId, principal.FindFirst("sub")?.Value);
            }

            if (string.IsNullOrEmpty(jti))
            {
                reason = "the assertion has no id (jti)";
                return null;
            }

            lock (_credentialLock)
            {
                var now = DateTime.UtcNow;
                foreach (var expired in _usedAssertionIds.Where(used => used.Value < now).Select(used => used.Key).ToList())
                {
                    _usedAssertionIds.Remove(expired);
                }

                if (_usedAssertionIds.ContainsKey(clientId + " " + jti))
                {
                    reason = "the assertion was used before";
                    return null;
                }

                _usedAssertionIds[clientId + " " + jti] = jwt.ValidTo.AddMinutes(2);
            }

            return new DeviceAssertion(credential, clientId, principal.FindFirst("sub")?.Value);
        }

        /// <summary>The client id the app gives itself for a credential (004 BaseTokenComponent.GetClientId).</summary>
        public static string ClientIdOf(string credentialId)
        {
            return "https://app.example/" + credentialId;
        }

        /// <summary>The credential whose certificate is the first of the x5c header, when the CA issued it and it holds.</summary>
        private Credential CredentialOfCertificate(JwtHeader header, out string reason)
        {
            reason = null;
            if (!header.TryGetValue("x5c", out var x5c))
            {
                reason = "no x5c header";
                return null;
            }

            string first = null;
            if (x5c is string single)
            {
                first = single;
            }
            else if (x5c is IEnumerable<object> many)
            {
                first = many.FirstOrDefault()?.ToString();
            }
            else if (x5c is JsonElement element && element.ValueKind == JsonValueKind.Array && element.GetArrayLength() > 0)
            {
                first = element[0].GetString();
            }

            byte[] der;
            try
            {
                der = Convert.FromBase64String(first ?? "");
            }
            catch (FormatException)
            {
                reason = "the x5c certificate is not base64";
                return null;
            }

            var certificate = CertificateAuthority.ReadCertificate(der);
            if (certificate == null)
            {
                reason = "the x5c certificate can't be read";
                return null;
            }

            if (!_certificateAuthority.HasIssued(certificate))
            {
                reason = "the certificate was not issued by the server's CA";
                return null;
            }

            if (!certificate.IsValidNow)
            {
                reason = "the certificate has expired or is not valid yet";
                return null;
            }

            var credential = FindCredential(certificate.SerialNumber.ToString(16).PadLeft(32, '0'));
            if (credential == null || !credential.Certificate.Equals(certificate))
            {
                reason = "no credential has that certificate";
                return null;
            }

            if (credential.Revoked)
            {
                reason = "the credential is revoked";
                return null;
            }

            return credential;
        }

        /// <summary>A credential issue waiting for the app to check on it.</summary>
        internal class CredentialTask
        {
            public string Id { get; set; }

            public string IdentityId { get; set; }

            public string CredentialId { get; set; }
        }

        internal CredentialTask AddCredentialTask(string identityId, string credentialId)
        {
            var task = new CredentialTask { Id = Guid.NewGuid().ToString("N"), IdentityId = identityId, CredentialId = credentialId };
            lock (_credentialLock)
            {
                _credentialTasks[task.Id] = task;
            }

            return task;
        }

        internal CredentialTask FindCredentialTask(string taskId)
        {
            lock (_credentialLock)
            {
                return taskId != null && _credentialTasks.TryGetValue(taskId, out var task) ? task : null;
            }
        }
    }

    /// <summary>A device assertion that checked out: the credential that signed it, its client id and its subject.</summary>
    internal class DeviceAssertion
    {
        public Credential Credential { get; }

        public string ClientId { get; }

        public string Subject { get; }

        public DeviceAssertion(Credential credential, string clientId, string subject)
        {
            Credential = credential;
            ClientId = clientId;
            Subject = subject;
        }
    }
}
