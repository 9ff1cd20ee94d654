// Stand-in for the identity server's OpenID provider (/core), which the app logs in at with its keystore credential
// (004 OpenIdComponent, 028 OpenIdService / ExtensionGrantRequest):
//   GET  /core/.well-known/openid-configuration        the discovery document (issuer, token_endpoint, jwks_uri)
//   GET  /core/.well-known/openid-configuration/jwks   the server's token signing key as an RSA JWK
//   POST /core/connect/token                            the JWT bearer grant (RFC 7523): assertion = the user token
//        (sub = identity id), client_assertion = the device token (sub = client id), both signed with the device's
//        credential key, x5c = its certificate, iss = https://app.example/{credentialId}, aud = the token endpoint
//        audience -> {id_token, access_token, token_type, expires_in, scope}; a grant that does not check out -> 400
//        {"error":"invalid_grant"}.
// The identity token is signed with the server's key (RS256, kid), iss = the discovery issuer, aud = the client id,
// sub = the identity id, as OpenIdComponent.GetTokenValidationParametersAsync checks it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.IdentityModel.Tokens;

namespace IdentityServer
{
    /// <summary>
    /// Serves discovery, signing key and token endpoints from one shared ServerState, building
    /// every URL from the request's own scheme and host so they follow whatever address the caller
    /// used. The token endpoint checks in a fixed order: form content, grant type and assertion
    /// type fail with a 400 that is not logged. The two assertions then go through
    /// state.ValidateDeviceAssertion, must share one credential, and must name the client id and
    /// the credential's identity; these refusals are written to state.Output before the 400. Only
    /// after every check passes are the identity and access tokens minted, with one shared lifetime
    /// and `no-store` caching.
    /// </summary>
    public static class OpenId
    {
        public const string GrantType = "urn:ietf:params:oauth:grant-type:jwt-bearer";
        public const string ClientAssertionType = "urn:ietf:params:oauth:client-assertion-type:jwt-bearer";

        public static void MapOpenId(this IEndpointRouteBuilder app, ServerState state)
        {
            app.MapGet("/core/.well-known/openid-configuration", (HttpContext context) =>
            {
                var issuer = Issuer(context.Request);
                return Results.Json(new Dictionary<string, object>
                {
                    ["issuer"] = issuer,
                    ["jwks_uri"] = issuer + "/.well-known/openid-configuration/jwks",
                    ["token_endpoint"] = issuer + "/connect/token",
                    ["grant_types_supported"] = new[] { GrantType },
                    ["token_endpoint_auth_methods_supported"] = new[] { "private_key_jwt" },
                    ["token_endpoint_auth_signing_alg_values_supported"] = new[] { SecurityAlgorithms.RsaSha256 },
                    ["scopes_supported"] = new[] { "openid" },
                    ["response_types_supported"] = new[] { "id_token" },
                    ["subject_types_supported"] = new[] { "public" },
                    ["id_token_signing_alg_values_supported"] = new[] { SecurityAlgorithms.RsaSha256 },
                    ["claims_supported"] = new[] { "sub", "iss", "aud", "exp", "iat", "nbf", "auth_time" }
                });
            });

            app.MapGet("/core/.well-known/openid-configuration/jwks", () =>
            {
                var parameters = state.TokenSigningKey.Rsa.ExportParameters(false);
                return Results.Json(new
                {
                    keys = new[]
                    {
                        new Dictionary<string, string>
                        {
                            ["kty"] = "RSA",
                            ["use"] = "sig",
                            ["alg"] = SecurityAlgorithms.RsaSha256,
                            ["kid"] = state.TokenSigningKey.KeyId,
                            ["n"] = Base64UrlEncoder.Encode(parameters.Modulus),
                            ["e"] = Base64UrlEncoder.Encode(parameters.Exponent)
                        }
                    }
                });
            });

            app.MapPost("/core/connect/token", async (HttpContext context) =>
            {
                if (!context.Request.HasFormContentType)
                {
                    return Error("invalid_request", "the request must be form data");
                }

                var form = await context.Request.ReadFormAsync();
                if (form["grant_type"] != GrantType)
                {
                    return Error("unsupported_grant_type", "only " + GrantType + " is supported");
                }

                if (form["client_assertion_type"] != ClientAssertionType)
                {
                    return Error("invalid_client", "client_assertion_type must be " + ClientAssertionType);
                }

                var device = state.ValidateDeviceAssertion(form["client_assertion"], ServerState.TokenEndpointAudience, true, out var reason);
                if (device == null)
                {
                    return InvalidGrant(state, "client assertion: " + reason);
                }

                if (device.Subject != device.ClientId)
                {
                    return InvalidGrant(state, "client assertion: its subject is not the client id");
                }

                var user = state.ValidateDeviceAssertion(form["assertion"], ServerState.TokenEndpointAudience, true, out reason);
                if (user == null)
                {
                    return InvalidGrant(state, "assertion: " + reason);
                }

                if (user.Credential.Id != device.Credential.Id)
                {
                    return InvalidGrant(state, "the assertion and the client assertion are signed with different credentials");
                }

                if (user.Subject != user.Credential.IdentityId)
                {
                    return InvalidGrant(state, "the assertion's subject is not the identity the credential was issued to");
                }

                var scope = string.IsNullOrWhiteSpace(form["scope"]) ? "openid" : form["scope"].ToString();
                var issuer = Issuer(context.Request);
                var now = DateTime.UtcNow;
                var expires = now.Add(state.AccessTokenLifetime);
                var identityToken = state.CreateToken(issuer, device.ClientId, new[]
                {
                    new Claim("sub", user.Subject),
                    new Claim("auth_time", EpochTime.GetIntDate(now).ToString(), ClaimValueTypes.Integer64),
                    new Claim("amr", "private_key_jwt")
                }, now, expires);
                var accessToken = state.CreateToken(issuer, issuer + "/resources", new[]
                {
                    new Claim("sub", user.Subject),
                    new Claim("client_id", device.ClientId),
                    new Claim("scope", scope),
                    new Claim(ServerState.CredentialIdClaim, device.Credential.Id),
                    new Claim("token_use", "access")
                }, now, expires);
                state.Output.WriteLine($"identity {user.Subject} logged in with credential {device.Credential.Id}");

                context.Response.Headers.CacheControl = "no-store";
                return Results.Json(new
                {
                    id_token = identityToken,
                    access_token = accessToken,
                    token_type = "Bearer",
                    expires_in = (int)state.AccessTokenLifetime.TotalSeconds,
                    scope
                });
            });
        }

        /// <summary>The issuer of the discovery document: the server's address as the app calls it, plus /core.</summary>
        public static string Issuer(HttpRequest request)
        {
            return request.Scheme + "://" + request.Host + "/core";
        }

        private static IResult InvalidGrant(ServerState state, string reason)
        {
            state.Output.WriteLine("token request refused: " + reason);
            return Error("invalid_grant", reason);
        }

        private static IResult Error(string error, string description)
        {
            return Results.Json(new { error, error_description = description }, statusCode: StatusCodes.Status400BadRequest);
        }
    }
}
