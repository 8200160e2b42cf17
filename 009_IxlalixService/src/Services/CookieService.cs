/*
 * Copies one request's cookies into a list that later lookups by name read; until SaveCookies
 * runs, each lookup returns null.
 */
using Microsoft.AspNetCore.Http;

namespace Ixlalix.Service.Services
{
	public class CookieService : ICookieService
	{
		private List<KeyValuePair<string, string>>? cookies;

		public CookieService()
		{
		}

		public void SaveCookies(IRequestCookieCollection cookies)
		{
			this.cookies = cookies.ToList();
		}

		public string? GetCookieValue(string cookieName)
		{
			string? result = null;
			if (cookies != null)
				return cookies.Where(x => x.Key == cookieName).FirstOrDefault().Value;

			return result;
		}

		public string? GetIxlalixCookieValue() => GetCookieValue(Ixlalix.Shared.Helper.Static.IxlalixCookie.Name);
	}
}
