/*
 * Base MVC controller that hands every incoming request's cookies to the cookie service before a
 * derived action runs.
 */
using System;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Ixlalix.Service.Services;

namespace Ixlalix.Service.Controllers
{
    public class BaseController : Controller
    {
        protected ICookieService _cookieService;

        public BaseController(ICookieService cookieService)
        {
            _cookieService = cookieService ?? throw new ArgumentException($"{nameof(cookieService)} cannot be null");
        }

        public override void OnActionExecuting(ActionExecutingContext context)
        {
            // Saving before the base call means cookies are stored ahead of every action.
            _cookieService.SaveCookies(this.Request.Cookies);
            base.OnActionExecuting(context);
        }
    }
}
