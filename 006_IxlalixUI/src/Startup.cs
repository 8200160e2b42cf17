/*
 * Builds the service container and request pipeline for a Blazor Server UI that works against a
 * separate backend API. ConfigureServices reads the application configuration once, sends audit
 * events to Serilog, and, when UI security is on, sets up cookie and Negotiate authentication
 * behind a policy scheme that picks one of them per request. It then registers Blazor, Syncfusion,
 * authorization policies, repositories, a typed API client and application services. Configure
 * runs afterwards against the built container: it clears the restart flag, applies an optional
 * base path, middleware, database creation and localization. It then maps the Blazor hub, fallback
 * pages, controllers and three paths that are proxied to the API through a YARP forwarder and the
 * nested CustomTransformer.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Audit.Core;
using Audit.Serilog.Configuration;
using FluentValidation;
using Blazored.LocalStorage;
using LazyCache;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Authentication.Negotiate;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Components.Server.ProtectedBrowserStorage;
using Microsoft.AspNetCore.HeaderPropagation;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Localization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.ResponseCompression;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.AspNetCore.SignalR;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json.Linq;
using NLog;
using Ixlalix.Shared.Configuration;
using Ixlalix.Shared.Persistence;
using Ixlalix.Shared.Service;
using Ixlalix.UI.Authorization;
using Ixlalix.UI.Middleware;
using Ixlalix.UI.Service;
using Serilog;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Popups;
using Syncfusion.Licensing;
using Yarp.ReverseProxy.Forwarder;
using Yarp.ReverseProxy.Transforms;
using System.Net;
using Ixlalix.UI.Authentication;
using Ixlalix.UI.Service.ScriptLog;

namespace Ixlalix.UI;

/// <summary>
/// The host calls ConfigureServices first and Configure second, so services registered in the first
/// method can be injected as Configure parameters.
/// </summary>
public class Startup
{
    /// <summary>
    /// The host supplies the configuration; it is later registered as a singleton so other services
    /// can resolve it.
    /// </summary>
    public Startup(IConfiguration configuration)
    {
        Configuration = configuration;
    }

    /// <summary>
    /// Static NLog logger used for the repository and base-path messages written during startup.
    /// </summary>
    private static readonly Logger logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Set once in the constructor and never changed.
    /// </summary>
    public IConfiguration Configuration { get; }

    /// <summary>
    /// Method used to register services.
    /// </summary>
    /// <param name="services">The services.</param>
    public void ConfigureServices(IServiceCollection services)
    {
        // Read application configuration once at startup
        IxlalixConfiguration ixlalixConfiguration = ConfigurationRepository.GetConfiguration();

        // Configuring the Audit
        LogManager.Configuration.Variables["logFolder"] = ixlalixConfiguration.LogFolder;
        // These NLog variables are filled before anything is logged, so layouts that refer to
        // logFolder and logLevel use the configured values.
        LogManager.Configuration.Variables["logLevel"] = ixlalixConfiguration.LogLevel;
        Audit.Core.Configuration.Setup()
            .UseSerilog(config =>
                config.Logger(Log.Logger)
                    .Message(auditEvent =>
                    {
                        // Each audit event is turned into a JSON tree so one property can be
                        // dropped before the text reaches Serilog; Remove simply returns false
                        // when the property is absent.
                        var auditJson = JObject.FromObject(auditEvent);
                        auditJson.Remove("EXCLUDED_PROPERTY");
                        return auditJson.ToString();
                    }));

        // Configure Authentication
        if (!ixlalixConfiguration.UseAuthenticationNone && ixlalixConfiguration.Features.UiSecurityAllowed)
        {
            // Skipped entirely when authentication is disabled or the feature flag forbids UI
            // security, in which case no authentication schemes are registered.
            services.AddAuthentication(options =>
                {
                    // Requests authenticate through the policy scheme below, which forwards to the
                    // cookie or Negotiate scheme, while challenges go to the basic scheme.
                    options.DefaultScheme = CombinedAuthPolicy.AuthenticationSchemeName;
                    options.DefaultChallengeScheme = AuthenticationConstants.BasicScheme;
                })
                .AddCookie(AuthenticationConstants.CookieScheme, options =>
                {
                    options.ExpireTimeSpan = TimeSpan.FromHours(8);
                    // With sliding expiration the cookie is reissued once more than half of the 8
                    // hours has passed, so an active user stays signed in.
                    options.SlidingExpiration = true;
                })
                .AddNegotiate(AuthenticationConstants.NegotiateScheme, options =>
                {
                })
                .AddPolicyScheme(CombinedAuthPolicy.AuthenticationSchemeName, null, options =>
                {
                    // Runs on every request: the Windows login path, or a security cookie equal to
                    // the marker string, selects Negotiate; everything else, including a missing
                    // cookie (TryGetValue leaves null), uses the cookie scheme.
                    options.ForwardDefaultSelector = ctx =>
                    {
                        ctx.Request.Cookies.TryGetValue(".AspNetCore.IxlalixUISecurity", out var securityCookie);
                        if (ctx.Request.Path.Equals(AuthenticationConstants.LoginWindowsPath)
                            || securityCookie == "COOKIE_MARKER_VALUE")
                        {
                            return AuthenticationConstants.NegotiateScheme;
                        }
                        return AuthenticationConstants.CookieScheme;
                    };
                });
        }

        // Add services to the container.
        services.AddControllers().AddJsonOptions(options =>
        {
            // Lets NaN, Infinity and -Infinity be read and written as JSON strings instead of
            // failing serialization.
            options.JsonSerializerOptions.NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals;
        });
        services.AddRazorPages();
        // Exception details reach the browser only in development.
        var detailedErrors = string.Equals(Environment.GetEnvironmentVariable("ASPNETCORE_ENVIRONMENT"), Environments.Development, StringComparison.OrdinalIgnoreCase);
        services.AddServerSideBlazor(options =>
        {
            options.DetailedErrors = detailedErrors;
            // A disconnected circuit keeps its state for 5 minutes so a reconnecting browser can
            // resume it.
            options.DisconnectedCircuitRetentionPeriod = TimeSpan.FromMinutes(5);
            options.MaxBufferedUnacknowledgedRenderBatches = 20;
        }).AddHubOptions(options =>
        {
            // The 3-minute client timeout is far above the 10-second keep-alive, so several missed
            // pings are tolerated before the server drops a client.
            options.ClientTimeoutInterval = TimeSpan.FromMinutes(3);
            options.EnableDetailedErrors = detailedErrors;
            options.HandshakeTimeout = TimeSpan.FromSeconds(15);
            options.KeepAliveInterval = TimeSpan.FromSeconds(10);
            // Hub calls from one client are processed one at a time.
            options.MaximumParallelInvocationsPerClient = 1;
            // 2 * 1024 * 1024 = 2,097,152 bytes is the largest single message accepted from a
            // client.
            options.MaximumReceiveMessageSize = 2 * 1024 * 1024;
            options.StreamBufferCapacity = 10;
        });
        services.AddSyncfusionBlazor();
        // In Blazor Server a scoped service lives for one circuit, so each browser connection gets
        // its own dialog service.
        services.AddScoped<SfDialogService, SfDialogService>();
        services.AddSingleton<Syncfusion.Blazor.ISyncfusionStringLocalizer, SyncfusionLocalizer>();
        // Configure response compression to reduce memory usage
        services.AddResponseCompression(options =>
        {
            options.Providers.Add<BrotliCompressionProvider>();
            options.Providers.Add<GzipCompressionProvider>();
            // Extends the default compressible types instead of replacing them, so the defaults
            // stay compressed.
            options.MimeTypes = ResponseCompressionDefaults.MimeTypes.Concat(
                new[] { "application/json", "text/plain", "text/css", "application/javascript" });
            options.EnableForHttps = true;
        });
        // Configure License-Based Autho rization
        services.AddAuthorization(options =>
        {
            // Each policy holds one requirement, which is only met when a matching handler
            // registered below marks it as succeeded; policies are looked up by these exact name
            // strings.
            options.AddPolicy("admin-policy", policy =>
            {
                policy.Requirements.Add(new AdminAuthorizationRequirement());
            });
            options.AddPolicy("projectmanager-policy", policy =>
            {
                policy.Requirements.Add(new ProjectManagerAuthorizationRequirement());
            });
            options.AddPolicy("user-policy", policy =>
            {
                policy.Requirements.Add(new UserAuthorizationRequirement());
            });
            options.AddPolicy("LicensePolicy", policy =>
            {
                policy.Requirements.Add(new LicenseAuthorizationRequirement());
            });
        });
        // Register the transformation
        services.AddScoped<IClaimsTransformation, UserClaimsTransformation>();
        //Register the Authorization provider and Handler
        services.AddScoped<IAuthorizationHandler, AdminAuthorizationHandler>();
        services.AddScoped<IAuthorizationHandler, ProjectManagerAuthorizationHandler>();
        services.AddScoped<IAuthorizationHandler, UserAuthorizationHandler>();
        services.AddScoped<IAuthorizationHandler, LicenseAuthorizationHandler>();
        services.AddHttpForwarder();
        //Register Services
        services.AddScoped<IProfileService, BrowserProfileService>();
        // Local Storage Configuration
        services.AddScoped<ProtectedLocalStorage>();
        services.AddBlazoredLocalStorage();

        // Configure the UI Repository
        Directory.CreateDirectory(ixlalixConfiguration.RepoFolder);
        // The comparison is exact and case-sensitive; any other value, including null, selects the
        // file repository, and UiRepoContext is then not registered.
        if (ixlalixConfiguration.RepoType == "LiteDB")
        {
            logger.Info("Connecting to LiteDB repository");
            services.AddDbContext<UiRepoContext>(optionsAction: (Action<Microsoft.EntityFrameworkCore.DbContextOptionsBuilder>)null);
            services.AddScoped<IUiRepository, UiRepository>();
        }
        else
        {
            // Directory.CreateDirectory above has already made the repository folder and any
            // missing parents, and it does nothing if the folder exists.
            logger.Info("Connecting to file repository");
            services.AddScoped<IUiRepository, CollectionFileRepository>();
        }

        // Configure the User and Setting Repository
        services.AddDbContext<UserRepoContext>(optionsAction: (Action<Microsoft.EntityFrameworkCore.DbContextOptionsBuilder>)null);
        services.AddScoped<IUserRepository, UserRepository>();

        services.AddSingleton(Configuration);

        // Configure HTTP header propagation — only the correlation ID is forwarded to the backend
        services.AddHeaderPropagation(options =>
        {
            // The value of X-Correlation-Id is captured from the incoming request by
            // UseHeaderPropagation in Configure and added to outgoing requests of clients that
            // call AddHeaderPropagation.
            options.Headers.Add("X-Correlation-Id");
        });


        services.AddHttpClient<IxlalixApiHttpClient>(client =>
        {
            // The trailing slash matters: relative request paths resolve under /api/v1/. For
            // example, "analysis" becomes ApiBaseAddress + "/api/v1/analysis".
            client.BaseAddress = new Uri(ixlalixConfiguration.ApiBaseAddress + "/api/v1/");
            // HttpClient timeout
            client.Timeout = TimeSpan.FromSeconds(ixlalixConfiguration.HttpClientTimeout);
        })
        .AddHttpMessageHandler<IxlalixApiMessageHandler>()
        .AddHeaderPropagation()
        .ConfigurePrimaryHttpMessageHandler(() => new HttpClientHandler
        {
            UseCookies = false
        });

        // Add application services
        services.AddSingleton<IIxlalixConfigurationService, IxlalixConfigurationService>();
        services.AddScoped<IHttpService, HttpService>();
        services.AddScoped<NtlmAuthMiddleware>();
        services.AddScoped<IFeatureService, FeatureService>();
        services.AddTransient<IAnalysisService, AnalysisService>();
        services.AddTransient<IAdminService, AdminService>();
        services.AddTransient<ICustomFlagService, CustomFlagService>();
        services.AddTransient<IAggregateService, AppGroupService>();
        services.AddTransient<IApiKeyService, ApiKeyService>();
        services.AddTransient<IxlalixApiMessageHandler>();

        // Registration Services
        services.AddScoped<HttpContextAccessor>();
        services.AddScoped<SessionState, SessionState>();
        services.AddScoped<StorageKeyTracker>();

        services.AddSingleton<ILicenseAdminService, LicenseAdminService>();
        services.AddSingleton<ProxyCredentialProvider>();
        services.AddScoped<IApplicationStateService, ApplicationStateService>();
        services.AddScoped<ApplicationStateContainer>();
        services.AddScoped<IUIUserService, UserService>();
        // Runs as a background hosted service started with the host.
        services.AddHostedService<UserBaseUpgradeService>();
        services.AddScoped<IOpenAIService, OpenAIService>();
        services.AddScoped<IQlikAuthService, QlikAuthService>();
        services.AddSingleton<IAnalysisPrimerService, AnalysisPrimer>();
        services.AddScoped<IFlagApplyService, FlagApplyService>();
        // Add localization services
        services.AddLocalization(options => options.ResourcesPath = "Resources");
        services.AddLazyCache();
        // Validators
        services.AddTransient<IValidator<Ixlalix.Shared.Model.Meta.CollectorOptions>, Ixlalix.Shared.Validators.CollectorOptionsValidator>();
        services.AddTransient<IValidator<Ixlalix.Shared.Connection.ServerConnectionConfiguration>, Ixlalix.IxlalixService.Validators.ServerConnectionConfigurationValidator>();
        services.AddTransient<IValidator<Ixlalix.Shared.AppPatch.Changes.ProposedMeasureChange>, Ixlalix.Shared.Validators.ProposedMeasureChangeValidator>();
        // Data Sanitation service
        services.AddTransient<IDataSanitationService, DataSanitationService>();
        // Audit logging service
        services.AddHttpContextAccessor();
        services.AddScoped<Ixlalix.Shared.Audit.IAuditLoggerService, Ixlalix.Shared.Audit.AuditLoggerService>();
        // This is a separate registration from the IApplicationStateService one above, so within
        // one scope the two interfaces resolve to two different ApplicationStateService instances.
        services.AddScoped<Ixlalix.Shared.User.IQSDANameProvider, ApplicationStateService>();
        // Script-log tab services (hierarchical export browser).
        services.AddSingleton<ScriptParserService>();
        services.AddSingleton<ScriptLogParserService>();
        services.AddSingleton<ScriptColorizer>();
    }
    /// <summary>
    /// Method used to configure services.
    /// </summary>
    /// <param name="app">The application.</param>
    /// <param name="env">The env.</param>
    /// <param name="forwarder">The HTTP forwarder.</param>
    /// <param name="ixlalixConfigurationService">The configuration service.</param>
    public void Configure(IApplicationBuilder app, IWebHostEnvironment env,IHttpForwarder forwarder, IIxlalixConfigurationService ixlalixConfigurationService)
    {
        IxlalixConfiguration ixlalixConfiguration = ixlalixConfigurationService.GetConfiguration();
        if (ixlalixConfiguration.ServiceRestartRequired)
        {
            // The flag is cleared and saved on every start, so a pending restart request counts as
            // done once the app has restarted.
            ixlalixConfiguration.ServiceRestartRequired = false;
            ixlalixConfigurationService.SaveConfiguration();
        }
        SyncfusionLicenseProvider.RegisterLicense("SYNCFUSION_LICENSE_KEY");
        // One invoker is shared by all forwarded requests. Redirects go back to the browser
        // instead of being followed, compressed bodies pass through unchanged, and Cookie headers
        // are forwarded as plain headers rather than kept in a container.
        var httpClient = new HttpMessageInvoker(new SocketsHttpHandler
        {
            AllowAutoRedirect = false,
            AutomaticDecompression = DecompressionMethods.None,
            UseCookies = false
        });

        var transformer = new CustomTransformer();
        // A forwarded request is cancelled if no data moves in either direction for 100 seconds.
        var requestOptions = new ForwarderRequestConfig { ActivityTimeout = TimeSpan.FromSeconds(100) };

        string basePath = ixlalixConfiguration.BasePath;
        if (!string.IsNullOrEmpty(basePath))
        {
            logger.Info("Using base path: " + basePath);
            // Redirect requests that are outside the base path
            app.UsePathBase(basePath)
               .Use(async (context, next) =>
               {
                   // UsePathBase moves a matching prefix into PathBase, so an empty PathBase means
                   // the request was outside the base path. With base "/ixlalix", "/home?x=1"
                   // redirects to "/ixlalix/home?x=1".
                   if (!context.Request.PathBase.HasValue)
                   {
                       context.Response.Redirect(basePath + context.Request.Path.Value + context.Request.QueryString.Value);
                   }
                   else if (!context.Request.Path.HasValue)
                   {
                       // A request for exactly the base path leaves Path empty, so "/ixlalix?x=1"
                       // redirects to "/ixlalix/?x=1".
                       context.Response.Redirect(basePath + "/" + context.Request.QueryString.Value);
                   }
                   else
                   {
                       await next(context);
                   }
               });
        }

        // Placed early so that responses from every later middleware and endpoint can be
        // compressed.
        app.UseResponseCompression(); // Reduce memory usage for responses

        if (env.IsDevelopment())
        {
            app.UseDeveloperExceptionPage();
        }
        else
        {
            app.UseExceptionHandler("/Error");
        }

        // Add security headers
        app.UseMiddleware<SecurityHeadersMiddleware>();

        // Ensure the UI and user databases exist
        using var scope = app.ApplicationServices.CreateScope();
        // GetService returns null when the context is not registered, as with the file repository,
        // so the null-conditional call skips table creation; the scope is disposed when Configure
        // returns.
        var uiContext = scope.ServiceProvider.GetService<UiRepoContext>();
        uiContext?.Database.EnsureCreated();
        var userContext = scope.ServiceProvider.GetService<UserRepoContext>();
        userContext?.Database.EnsureCreated();

        // Cache CultureInfos once at startup - avoids allocating ~700 CultureInfo objects per request
        var supportedCultures = CultureInfo.GetCultures(CultureTypes.AllCultures)
            .Where(c => !string.IsNullOrEmpty(c.Name))
            .ToArray();

        // Configure request localization options
        var localizationOptions = new RequestLocalizationOptions
        {
            DefaultRequestCulture = new RequestCulture("en-US"),
            SupportedCultures = supportedCultures,
            SupportedUICultures = supportedCultures
        };

        // Apply localization settings
        app.UseRequestLocalization(localizationOptions);

        // Sets the content type for .map files to application/text, replacing any default mapping
        // for that extension.
        var provider = new FileExtensionContentTypeProvider();
        provider.Mappings[".map"] = "application/text";
        app.UseStaticFiles(new StaticFileOptions { ContentTypeProvider = provider });
        app.UseStaticFiles();
        app.UseHeaderPropagation();

        // Routing must come before authentication and authorization so they can see the selected
        // endpoint's metadata, and before UseEndpoints.
        app.UseRouting();

        app.UseAuthentication();
        app.UseAuthorization();

        // Handler for windows authentication with Windows Auth
        if (!ixlalixConfiguration.UseAuthenticationNone && ixlalixConfiguration.Features.UiSecurityAllowed)
        {
            // Added only under the same condition as the authentication registration, so it never
            // runs when no schemes exist.
            app.UseMiddleware<NtlmAuthMiddleware>();
        }

        app.UseEndpoints(endpoints =>
        {
            endpoints.MapBlazorHub();
            // Fallback routes have the lowest priority, so controllers and the forwarded paths
            // below still win; requests under /PermLink and any other unmatched path render the
            // _Host page.
            endpoints.MapFallbackToPage("/PermLink", "/_Host");
            endpoints.MapFallbackToPage("/_Host");
            endpoints.MapControllers();
            // Each mapped pattern is an exact path, and matching requests are forwarded to the API
            // instead of being handled in this app.
            endpoints.Map("/api/analysis", ForwardRequest);
            endpoints.Map("/api/UserData", ForwardRequest);
            endpoints.Map("/api/Admin/logs", ForwardRequest);
        });

        async Task ForwardRequest(HttpContext httpContext)
        {
            // The local function captures the forwarder, the shared invoker, the timeout settings
            // and the transformer, so every forwarded request uses the same setup.
            var forwarderError = await forwarder.SendAsync(httpContext, ixlalixConfiguration.ApiBaseAddress, httpClient, requestOptions, transformer);
            if (forwarderError != ForwarderError.None)
            {
                var errorFeature = httpContext.Features.Get<IForwarderErrorFeature>();
                var exception = errorFeature.Exception;
            }
        }
    }

    /// <summary>
    /// CustomTransformer class builder.
    /// </summary>
    /// <seealso cref="Yarp.ReverseProxy.Forwarder.HttpTransformer" />
    private class CustomTransformer : HttpTransformer
    {
        public override async ValueTask TransformRequestAsync(HttpContext httpContext, HttpRequestMessage proxyRequest, string destinationPrefix, CancellationToken ct)
        {
            // Copy all request headers
            await base.TransformRequestAsync(httpContext, proxyRequest, destinationPrefix, ct);

            var query = new QueryTransformContext(httpContext.Request);
            // PathBase is not included, so a configured UI base path never reaches the API URI.
            proxyRequest.RequestUri = RequestUtilities.MakeDestinationAddress(destinationPrefix, httpContext.Request.Path, query.QueryString);

            // Suppress Host header.
            proxyRequest.Headers.Host = null;
        }
    }
}
