/*
 * Builds the root UI: an authentication-state cascade around a router that scans the Program
 * assembly for routable pages. A matched route renders through AuthorizeRouteView with MainLayout
 * and the applicationState parameter as the authorization resource, so a handler can write a
 * failure reason into it. When authorization fails, anonymous users are sent to login and
 * signed-in users see that reason or a stock message. Unmatched addresses show an alert inside
 * MainLayout.
 */
using System;
using System.Reflection;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Model.User;
using Ixlalix.UI.Service;
using Microsoft.Extensions.Hosting;

namespace Ixlalix.UI
{
  public partial class App : ComponentBase
  {
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
      // The sequence numbers 0 to 20 let the renderer match frames between renders, so each must
      // stay a unique fixed literal at its call site, never a computed value.
      __builder.OpenComponent<Microsoft.AspNetCore.Components.Authorization.CascadingAuthenticationState>(0);
      __builder.AddAttribute(1, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
        __builder2.OpenComponent<Microsoft.AspNetCore.Components.Routing.Router>(2);
        __builder2.AddComponentParameter(3, "AppAssembly", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Reflection.Assembly>(typeof(Ixlalix.UI.Program).Assembly));
        __builder2.AddAttribute(4, "Found", (Microsoft.AspNetCore.Components.RenderFragment<Microsoft.AspNetCore.Components.RouteData>)((routeData) => (__builder3) => {
          __builder3.OpenComponent<Microsoft.AspNetCore.Components.Authorization.AuthorizeRouteView>(5);
          __builder3.AddComponentParameter(6, "RouteData", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.RouteData>(routeData));
          __builder3.AddComponentParameter(7, "DefaultLayout", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Type>(typeof(Ixlalix.UI.Shared.MainLayout)));
          // Handlers receive this object as AuthorizationHandlerContext.Resource;
          // LicenseAuthorizationHandler stores its failure text in it, and the NotAuthorized
          // branch below reads that text.
          __builder3.AddComponentParameter(8, "Resource", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>(applicationState));
          __builder3.AddAttribute(9, "NotAuthorized", (Microsoft.AspNetCore.Components.RenderFragment<Microsoft.AspNetCore.Components.Authorization.AuthenticationState>)((context) => (__builder4) => {
            __builder4.OpenElement(10, "div");
            __builder4.AddAttribute(11, "class", "container");
            // An unauthenticated user gets RedirectToLogin instead of a message, so the text
            // branches apply only to signed-in users.
            if (!context.User.Identity.IsAuthenticated)
            {
              __builder4.OpenComponent<Ixlalix.UI.Components.Admin.RedirectToLogin>(12);
              __builder4.CloseComponent();
            }
            else if (string.IsNullOrEmpty(applicationState?.AuthorizationFailure))
            {
              // This branch runs when applicationState is null or holds no failure reason, which
              // is why the branch below can dereference applicationState without a null check.
              __builder4.AddMarkupContent(13, "<p>You are not authorized to access this page.</p>");
            }
            else
            {
              __builder4.OpenElement(14, "p");
              // AddContent writes the reason as text, so any markup characters in it are escaped,
              // unlike the AddMarkupContent calls.
              __builder4.AddContent(15, applicationState.AuthorizationFailure);
              __builder4.CloseElement();
            }
            __builder4.CloseElement();
          }));
          __builder3.CloseComponent();
        }));
        __builder2.AddAttribute(16, "NotFound", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
          __builder3.OpenComponent<Microsoft.AspNetCore.Components.LayoutView>(17);
          __builder3.AddComponentParameter(18, "Layout", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Type>(typeof(Ixlalix.UI.Shared.MainLayout)));
          __builder3.AddAttribute(19, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
            __builder4.AddMarkupContent(20, "<p role=\"alert\">Sorry, there\'s nothing at this address.</p>");
          }));
          __builder3.CloseComponent();
        }));
        __builder2.CloseComponent();
      }));
      __builder.CloseComponent();
    }
  }
}
