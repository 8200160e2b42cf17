/*
 * Supplies one shared JwtBearerEvents instance whose handlers log each stage of bearer-token
 * authentication. The stages are receipt of the Authorization header, successful validation with
 * every claim, failures, challenges and forbidden access. Apart from marking expired tokens on the
 * response, the handlers only log, and each returns a completed task.
 */
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.IdentityModel.Tokens;
using NLog;
using System.Security.Claims;

namespace Ixlalix.Shared.Helpers;
public class JwtEventLogger {
    private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    public static readonly JwtBearerEvents JwtEvents = new() {
        OnMessageReceived = context => {
            _logger.Info($"JWT OnMessageReceived: Path={context.Request.Path}");
            var authHeader = context.Request.Headers["Authorization"].FirstOrDefault();
            // The token is the last space-separated part of the header, so Bearer abc yields abc;
            // only its first 20 characters are logged.
            var token = authHeader?.Split(" ").Last();
            if (!string.IsNullOrEmpty(token)) {
                _logger.Info($"JWT Token received: {token.Substring(0, Math.Min(20, token.Length))}...");
            } else {
                _logger.Warn($"No JWT token found in Authorization header");
            }
            return Task.CompletedTask;
        },
        OnTokenValidated = context => {
            var claimsIdentity = context.Principal?.Identity as ClaimsIdentity;
            _logger.Info($"JWT Token validated successfully for user: {claimsIdentity?.Name}");
            // An absent identity logs an empty claim list.
            _logger.Info($"JWT Claims: {string.Join(", ", claimsIdentity?.Claims.Select(c => $"{c.Type}={c.Value}") ?? [])}");
            return Task.CompletedTask;
        },
        OnAuthenticationFailed = context => {
            _logger.Error(context.Exception, $"JWT Authentication failed: {context.Exception.Message}");
            _logger.Error($"JWT Authorization header present: {context.Request.Headers.ContainsKey("Authorization")}");

            // An expired token adds a Token-Expired: true response header, which sets expiry apart
            // from other failures.
            if (context.Exception is SecurityTokenExpiredException) {
                context.Response.Headers.Add("Token-Expired", "true");
            }
            return Task.CompletedTask;
        },
        OnChallenge = context => {
            _logger.Warn($"JWT OnChallenge triggered: Error={context.Error}, ErrorDescription={context.ErrorDescription}");
            _logger.Warn($"Request Path: {context.Request.Path}, AuthenticateFailure: {context.AuthenticateFailure?.Message}");
            return Task.CompletedTask;
        },
        OnForbidden = context => {
            _logger.Warn($"JWT OnForbidden: User was authenticated but not authorized for {context.Request.Path}");
            return Task.CompletedTask;
        }
    };
}
