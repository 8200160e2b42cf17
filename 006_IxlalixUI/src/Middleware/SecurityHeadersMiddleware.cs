using Ixlalix.Shared.Service;

namespace Ixlalix.UI.Middleware;

/// <summary>
/// Security headers middleware for enhanced security protection.
/// </summary>
public class SecurityHeadersMiddleware
{
    private readonly RequestDelegate _next;
    private readonly ILogger<SecurityHeadersMiddleware> _logger;
    private readonly IIxlalixConfigurationService _ixlalixConfigService;

    /// <summary>
    /// Constructor for SecurityHeadersMiddleware.
    /// </summary>
    /// <param name="next">Next middleware in the pipeline.</param>
    /// <param name="logger">Logger instance.</param>
    /// <param name="ixlalixConfigService">IXLALIX configuration service.</param>
    public SecurityHeadersMiddleware(
        RequestDelegate next, 
        ILogger<SecurityHeadersMiddleware> logger,
        IIxlalixConfigurationService ixlalixConfigService)
    {
        _next = next;
        _logger = logger;
        _ixlalixConfigService = ixlalixConfigService;
    }

    /// <summary>
    /// Invoke method for the middleware.
    /// </summary>
    /// <param name="context">HTTP context.</param>
    public async Task InvokeAsync(HttpContext context)
    {
        // Add security headers
        AddSecurityHeaders(context);
        
        // Continue processing the request
        await _next(context);
    }

    /// <summary>
    /// Add security headers to the response.
    /// </summary>
    /// <param name="context">HTTP context.</param>
    private void AddSecurityHeaders(HttpContext context)
    {
        // This runs before the rest of the pipeline, so later components and endpoints can still
        // overwrite these headers. The ContainsKey checks only skip headers set by earlier
        // middleware.
        var response = context.Response;
        // The configuration is read once per request and shared by the HSTS and CSP steps.
        var config = _ixlalixConfigService.GetConfiguration();

        // Add security headers only if they don't already exist
        
        // X-Content-Type-Options - prevents MIME type sniffing
        if (!response.Headers.ContainsKey("X-Content-Type-Options"))
        {
            response.Headers["X-Content-Type-Options"] = "nosniff";
        }

        // X-Frame-Options - prevents clickjacking attacks
        if (!response.Headers.ContainsKey("X-Frame-Options"))
        {
            response.Headers["X-Frame-Options"] = "DENY";
        }

        // X-XSS-Protection - provides basic XSS protection (legacy support)
        if (!response.Headers.ContainsKey("X-XSS-Protection"))
        {
            response.Headers["X-XSS-Protection"] = "1; mode=block";
        }

        // Strict-Transport-Security - enforces HTTPS (if HTTPS is enabled)
        if (context.Request.IsHttps && config.UseHttps && 
            !response.Headers.ContainsKey("Strict-Transport-Security"))
        {
            // max-age 31536000 seconds is 365 days. The header is sent only on HTTPS requests with
            // UseHttps enabled, because browsers ignore it over plain HTTP.
            response.Headers["Strict-Transport-Security"] = "max-age=31536000; includeSubDomains; preload";
        }

        // Content Security Policy (CSP) - mitigate against XSS and injection attacks
        if (!response.Headers.ContainsKey("Content-Security-Policy"))
        {
            string csp = BuildCspHeader(context, config);
            response.Headers["Content-Security-Policy"] = csp;
        }

        // Referrer-Policy - controls referrer information sent with requests
        if (!response.Headers.ContainsKey("Referrer-Policy"))
        {
            response.Headers["Referrer-Policy"] = "strict-origin-when-cross-origin";
        }

        // Permissions-Policy - controls browser features and APIs
        if (!response.Headers.ContainsKey("Permissions-Policy"))
        {
            response.Headers["Permissions-Policy"] = "geolocation=(), microphone=(), camera=()";
        }

        // Additional security header
        if (!response.Headers.ContainsKey("X-Security-Policy"))
        {
            response.Headers["X-Security-Policy"] = "enabled";
        }

        _logger.LogDebug("Security headers added for request to {Path}", context.Request.Path);
    }

    /// <summary>
    /// Builds Content Security Policy header value.
    /// </summary>
    /// <param name="context">HTTP context.</param>
    /// <param name="config">IXLALIX configuration.</param>
    /// <returns>CSP header value.</returns>
    private string BuildCspHeader(HttpContext context, Ixlalix.Shared.Configuration.IxlalixConfiguration config)
    {
        var allowedSources = new List<string>
        {
            // Always allow same origin
            "'self'",

            // Allow WebSocket connections for SignalR and development reload
            "ws://localhost:*"
        };

        // Add the Qlik origin passed as query parameter
        string qlikOrigin = context.Request.Query["qlikOrigin"].ToString();

        // Only scheme, host and a non-default port are kept; path and query are dropped. For
        // https, port 443 is omitted and 8443 is kept. An absent or unparseable value adds
        // nothing. The origin applies only to this request's policy.
        if (Uri.TryCreate(qlikOrigin, UriKind.Absolute, out var qlikUri))
        {
            var origin = qlikUri.Scheme + "://" + qlikUri.Host;
            if (!qlikUri.IsDefaultPort)
                origin += $":{qlikUri.Port}";

            if (!allowedSources.Contains(origin))
            {
                allowedSources.Add(origin);
            }
        }

        // The extra origin reaches style, img, connect, font and frame sources only. script-src
        // stays fixed, so the query parameter never widens where scripts load from.
        // frame-ancestors 'none' matches X-Frame-Options DENY; both block framing.
        var cspDirectives = new List<string>
        {
            // Default fallback for unspecified directives
            "default-src 'self' 'unsafe-inline'",
            
            // Scripts - allow self and inline for Blazor functionality
            "script-src 'self' 'unsafe-inline' 'wasm-unsafe-eval'",
            
            // Styles - allow inline for Blazor and CSS framework
            "style-src 'unsafe-inline' " + string.Join(" ", allowedSources),
            
            // Images - allow data URIs and HTTPS sources
            "img-src data: https: " + string.Join(" ", allowedSources),
            
            // Connect (XHR/WebSocket) - allow SignalR and AJAX
            "connect-src " + string.Join(" ", allowedSources),

            "font-src " + string.Join(" ", allowedSources),

            "frame-src " + string.Join(" ", allowedSources),
            
            // Frame ancestors - prevent embedding in other sites
            "frame-ancestors 'none'",
            
            // Form actions - only allow forms to submit to same origin
            "form-action 'self'",
            
            // Object/embed restrictions - prevent Flash and other plugin content
            "object-src 'none'",

            "base-uri 'self'"
        };

        return string.Join("; ", cspDirectives);
    }
}
