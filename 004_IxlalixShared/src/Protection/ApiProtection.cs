/*
 * Issues HMAC-SHA256 signed JWTs under one fixed issuer and audience. Each token is signed with a
 * key rebuilt from the configured signing secret on every call. Four kinds are produced: a
 * long-lived internal token, user API keys that are also recorded in the API configuration, and
 * two user tokens carrying Qlik user claims with a ten-day lifetime.
 */
using NLog;
using Microsoft.IdentityModel.Tokens;
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Security.Claims;
using System.Text;
using Ixlalix.Shared.Configuration;
using Ixlalix.Shared.Persistence;

namespace Ixlalix.Shared.Protection
{
    public static class ApiProtection
    {
        private static readonly NLog.Logger _logger = LogManager.GetCurrentClassLogger();

        private const string Defaultssuer = "ixlalix-api";
        private const string DefaultAudience = "ixlalix-api";
        /// <summary>
        /// Issuer and audience that the service checks on every token.
        /// </summary>
        public const string QDA = Defaultssuer;

        /// <summary>
        /// Named "internal" and valid for 1200 days from now.
        /// </summary>
        public static string GenerateInternalToken() => GenerateToken("internal");

        /// <summary>
        /// Generates a new user API key, persists it to the config, and returns the signed JWT.
        /// When <paramref name="neverExpires"/> is true the key and its token expire 100 years from now.
        /// </summary>
        public static string GenerateUserApiKey(string name, DateTime expiresAt, bool neverExpires = false)
        {
            // A supplied local expiry is converted to UTC. The same UTC instant goes into both the
            // stored key and the token's expiry.
            var effectiveExpiry = neverExpires
                ? DateTime.UtcNow.AddYears(100)
                : expiresAt.ToUniversalTime();

            var key = new IxlalixApiKey
            {
                Id        = Guid.NewGuid(),
                Name      = name ?? "",
                IssuedAt  = DateTime.UtcNow,
                ExpiresAt = effectiveExpiry,
                NeverExpires = neverExpires,
                Enabled   = true
            };

            // The token is built before the key is saved, so a signing failure leaves the
            // configuration unchanged. The JWT carries only the key's id, which links it to this
            // record.
            var token = BuildUserToken(key.Id, effectiveExpiry);
            key.Token = token;

            var configuration = ConfigurationRepository.GetApiConfiguration();
            // A null list is created so that the first key can be added.
            configuration.ApiKeys ??= new List<IxlalixApiKey>();
            configuration.ApiKeys.Add(key);
            // The whole API configuration is loaded and saved back, so this append is a
            // read-modify-write of that configuration.
            ConfigurationRepository.SaveApiConfiguration(configuration);

            _logger.Info($"User API key '{name}' issued, expires {(neverExpires ? "never" : effectiveExpiry.ToString("u"))}");
            return token;
        }

        /// <summary>
        /// Returns the symmetric signing key used for all JWT operations,
        /// built from <c>ConfigurationRepository.GetApiConfiguration().SigningSecret</c>.
        /// </summary>
        public static SecurityKey GetSigningKey()
        {
            var config = ConfigurationRepository.GetApiConfiguration();
            var signingSecret = config.SigningSecret;
            // The secret's UTF-8 bytes are the key material, so the same secret always yields the
            // same key, and tokens signed by earlier calls match later keys.
            return new SymmetricSecurityKey(Encoding.UTF8.GetBytes(signingSecret));
        }

        private static string BuildUserToken(Guid apiKeyId, DateTime expiresAt)
        {
            var tokenHandler = new JwtSecurityTokenHandler();
            // Name is always "user"; the ApiKeyId claim identifies which stored key the token
            // belongs to.
            var tokenDescriptor = new SecurityTokenDescriptor
            {
                Subject = new ClaimsIdentity(
                [
                    new Claim(ClaimTypes.Name,      "user"),
                    new Claim("ApiKeyId",           apiKeyId.ToString())
                ]),
                IssuedAt   = DateTime.UtcNow,
                Expires    = expiresAt.ToUniversalTime(),
                Issuer     = Defaultssuer,
                Audience   = DefaultAudience,
                SigningCredentials = new SigningCredentials(GetSigningKey(), SecurityAlgorithms.HmacSha256Signature)
            };

            var token = tokenHandler.CreateToken(tokenDescriptor);
            return tokenHandler.WriteToken(token);
        }

        /// <summary>
        /// The empty defaults keep every claim value non-null, since Claim does not accept a null
        /// value. The token lasts ten days.
        /// </summary>
        public static string GenerateUserToken(string userId = "", string qlikUserName = "", string qlikUserIdId = "")
        {
            var tokenHandler = new JwtSecurityTokenHandler();
            var tokenDescriptor = new SecurityTokenDescriptor
            {
                Subject = new ClaimsIdentity(new[]
                {
                    new Claim(ClaimTypes.Name, userId),
                    new Claim("QlikUserId", qlikUserName),
                    new Claim("QlikUserIdId", qlikUserIdId)
                }),
                IssuedAt = DateTime.UtcNow,
                Expires = DateTime.Now.AddDays(10),
                Issuer   = Defaultssuer,
                Audience = DefaultAudience,
                SigningCredentials = new SigningCredentials(GetSigningKey(), SecurityAlgorithms.HmacSha256Signature)
            };

            var token = tokenHandler.CreateToken(tokenDescriptor);
            return tokenHandler.WriteToken(token);
        }

        /// <summary>
        /// Null id fields become empty strings. The role, group and custom property lists must not
        /// be null, because they are passed to Select.
        /// </summary>
        public static string GenerateToken(Model.User.QlikUserProperties qlikUserProperties)
        {
            var tokenHandler = new JwtSecurityTokenHandler();
            var tokenDescriptor = new SecurityTokenDescriptor
            {
                Subject = new ClaimsIdentity(new[]
                {
                    new Claim(ClaimTypes.Name, $"{qlikUserProperties.UserId ?? ""}"),
                    new Claim("QlikUserId", qlikUserProperties.UserId ?? ""),
                    new Claim("QlikUserIdId", $"{qlikUserProperties.UserIdId ?? ""}")
                }),
                IssuedAt = DateTime.UtcNow,
                Expires = DateTime.Now.AddDays(10),
                Issuer = Defaultssuer,
                Audience = DefaultAudience,
                SigningCredentials = new SigningCredentials(GetSigningKey(), SecurityAlgorithms.HmacSha256Signature)
            };
            // Roles, groups and custom properties all become role claims, so role checks cannot
            // tell them apart. Custom properties use their ToString text.
            tokenDescriptor.Subject.AddClaims(qlikUserProperties.Roles.Select(x => new Claim(ClaimTypes.Role, x)));
            tokenDescriptor.Subject.AddClaims(qlikUserProperties.Groups.Select(x => new Claim(ClaimTypes.Role, x)));
            tokenDescriptor.Subject.AddClaims(qlikUserProperties.CustomProperties.Select(x => new Claim(ClaimTypes.Role, x.ToString())));

            var token = tokenHandler.CreateToken(tokenDescriptor);
            return tokenHandler.WriteToken(token);
        }

        /// <summary>
        /// Sets only the Name claim; this private overload is reached through
        /// GenerateInternalToken.
        /// </summary>
        private static string GenerateToken(string userId)
        {
            var tokenHandler = new JwtSecurityTokenHandler();
            var tokenDescriptor = new SecurityTokenDescriptor
            {
                Subject = new ClaimsIdentity(new[]
                {
                    new Claim(ClaimTypes.Name, $"{userId}")
                }),
                IssuedAt = DateTime.UtcNow,
                Expires = DateTime.Now.AddDays(1200),
                Issuer = Defaultssuer,
                Audience = DefaultAudience,
                SigningCredentials = new SigningCredentials(GetSigningKey(), SecurityAlgorithms.HmacSha256Signature)
            };

            var token = tokenHandler.CreateToken(tokenDescriptor);
            return tokenHandler.WriteToken(token);
        }
    }
}
