using Ixlalix.Shared.Audit;
using Ixlalix.Shared.Model.User;
using Ixlalix.UI.Service;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.Security.Claims;

namespace Ixlalix.UI.Controllers;

/// <summary>
/// Login and logout API.
/// </summary>
[ApiController]
public class LoginController : ControllerBase
{
    #region Fields

    private readonly IQlikAuthService _qlikAuthService;
    private readonly IAuditLoggerService _auditLoggerService;

    #endregion Fields

    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    public LoginController(IQlikAuthService qlikAuthService, IAuditLoggerService auditLoggerService)
    {
        _qlikAuthService = qlikAuthService ?? throw new ArgumentException("QlikAuthService");
        _auditLoggerService = auditLoggerService ?? throw new ArgumentException("AuditLoggerService");
    }

    #endregion Constructors

    #region Methods

    /// <summary>
    /// Login with integrated windows authentication.
    /// </summary>
    [HttpGet("/login/windows")]
    public async Task<IActionResult> LoginWindows(string? returnUrl)
    {
        // Set a cookie to mark that the user was authenticated via Windows
        Response.Cookies.Append(CookieAuthenticationDefaults.CookiePrefix, "WindowsAuth", new CookieOptions
        {
            HttpOnly = true,
            MaxAge = TimeSpan.FromHours(8) // Session cookie expires in 8 hours
        });

        // If we have a return URL, redirect to it
        if (!string.IsNullOrEmpty(returnUrl) && Url.IsLocalUrl(returnUrl))
        {
            // IsLocalUrl is checked first because LocalRedirect throws on a non-local URL. A
            // rejected returnUrl falls through to a plain 200.
            return LocalRedirect(returnUrl);
        }

        // Otherwise, return a simple success response
        return Ok();
    }


    /// <summary>
    /// Login with Qlik Sense ticket.
    /// </summary>
    /// <param name="returnUrl"></param>
    /// <param name="ticket">Qlik Sense ticket, specified as a query parameter named ticket, i.e. ?ticket=</param>
    [AllowAnonymous]
    [HttpGet("/login")]
    public async Task<IActionResult> Login(string? returnUrl, string? ticket)
    {
        // Only a request that is already authenticated and has no ticket skips ticket handling. A
        // request with a ticket always signs in again, which replaces the current identity.
        if (HttpContext.User?.Identity?.IsAuthenticated == true && string.IsNullOrEmpty(ticket))
        {
            // User has already been signed in (integrated windows authentication), so only the
            // redirect remains.
            if (!string.IsNullOrEmpty(returnUrl) && Url.IsLocalUrl(returnUrl))
            {
                return LocalRedirect(returnUrl);
            }

            return Ok();
        }

        // A null result gives 400 below, and no auth cookie is issued.
        var loginUser = _qlikAuthService.PopTicket(ticket);

        if (loginUser is not null)
        {
            // A missing UserId becomes an empty string, so both name claims are always present.
            var claims = new List<Claim>
            {
                new(ClaimTypes.Name, loginUser.UserId ?? string.Empty),
                new(ClaimTypes.NameIdentifier, loginUser.UserId ?? string.Empty)
            };

            // Roles, groups and custom properties all become Role claims. A group and a role with
            // the same name cannot be told apart, and duplicates give repeated claims.
            loginUser.Roles.ForEach(role => { claims.Add(new Claim(ClaimTypes.Role, role)); });
            loginUser.Groups.ForEach(role => { claims.Add(new Claim(ClaimTypes.Role, role)); });
            loginUser.CustomProperties.ForEach(prop => { claims.Add(new Claim(ClaimTypes.Role, prop.ToString())); });

            // A non-empty authentication type is what makes IsAuthenticated true for this
            // identity.
            var claimsIdentity = new ClaimsIdentity(claims, CookieAuthenticationDefaults.AuthenticationScheme);
            var authProperties = new ClaimsPrincipal(claimsIdentity);

            await HttpContext.SignInAsync(CookieAuthenticationDefaults.AuthenticationScheme, authProperties);

            if (returnUrl != null && Url.IsLocalUrl(returnUrl))
                return LocalRedirect(returnUrl);
        }
        else
        {
            return BadRequest();
        }

        return Ok();
    }

    /// <summary>
    /// Logout user from IXLALIX.
    /// </summary>
    /// <remarks>
    /// Removes authentication cookie.
    /// </remarks>
    [HttpGet("/logout")]
    public async Task<IActionResult> Logout()
    {
        var userName = HttpContext.User.FindFirst(ClaimTypes.Name)?.Value;

        var user = new IxlalixUser { Name = userName };

        // The sign-out runs as a callback inside the audit call, so the audit entry covers the
        // actual logout. userName is null if no name claim exists.
        await _auditLoggerService.LogLogoutAuditEventAsync(nameof(Logout), user, () => DoLogout(), AuditActionConstants.IxlalixUserLogout, nameof(user.NameAndDirectory), userName);

        // PathBase keeps the redirect correct when the app is hosted under a sub-path.
        return Redirect($"{Request.PathBase}/login?returnUrl=/");
    }

    private void DoLogout()
    {
        // DoLogout is passed as a synchronous delegate, so the sign-out is waited on here.
        HttpContext.SignOutAsync(CookieAuthenticationDefaults.AuthenticationScheme).Wait();

        // Also removes the Qlik session cookie and the marker cookie that LoginWindows sets under
        // CookiePrefix.
        HttpContext.Response.Cookies.Delete("X-Qlik-Session-ixlalix");
        HttpContext.Response.Cookies.Delete(CookieAuthenticationDefaults.CookiePrefix);
    }

    #endregion Methods
}
