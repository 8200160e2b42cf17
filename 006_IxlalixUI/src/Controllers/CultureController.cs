using Microsoft.AspNetCore.Localization;
using Microsoft.AspNetCore.Mvc;

namespace Ixlalix.UI.Controllers;

/// <summary>
/// Controller to enable for setting the current culture and language.
/// </summary>
/// <remarks>
/// Cookie is of the format one in the Blazor template:
/// c=[culture]|uic=[ui culture] 
/// We assume that they are the same, hence, culture=[culture]|uic=[ui culture];
/// Reference https://github.com/aspnet/Localization/blob/master/Localization.AspNetCore.CultureProviders/src/CookieRequestCultureProvider.cs
/// </remarks>
public class CultureController : Controller
{
    public CultureController()
    {
    }

    [HttpGet("/culture/set")]
    public IActionResult Set([FromQuery]string culture, [FromQuery]string redirectUri)
    {
        if (culture == null)
        {
            return BadRequest("Culture cannot be null.");
        }

        string cookieName = CookieRequestCultureProvider.DefaultCookieName;

        // "root" clears the culture cookie, so the next request falls back to the other culture
        // providers.
        if (culture == "root")
        {
            HttpContext.Response.Cookies.Delete(cookieName);
        }
        else
        {
            // Culture and UI culture are given the same value, as the class remarks assume.
            RequestCulture requestCulture = new RequestCulture(culture, culture);

            var cookieValue = CookieRequestCultureProvider.MakeCookieValue(requestCulture);

            HttpContext.Response.Cookies.Append(cookieName, cookieValue);
        }

        // LocalRedirect throws for a non-local URL. Without a redirectUri the caller gets a plain
        // 200.
        return redirectUri != null ? LocalRedirect(redirectUri) : Ok();
    }
}
