/*
 * Saves an incoming request's cookies and reads cookie values back by name.
 */
using Microsoft.AspNetCore.Http;

namespace Ixlalix.Service.Services;

public interface ICookieService
{
    void SaveCookies(IRequestCookieCollection cookies);

    string GetCookieValue(string cookieName);

    string GetIxlalixCookieValue();
}
