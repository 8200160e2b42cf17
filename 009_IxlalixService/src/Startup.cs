/*
 * Sets up the service's dependency injection and HTTP request pipeline. ConfigureServices reads
 * the product configuration once and uses it to: point NLog at the configured log folder and
 * level; pick a database or CSV-file store for collections; set the shared HTTP client timeout;
 * and tell the Swagger document filter whether developer features are shown. It also registers JWT
 * bearer authentication, an API-auth policy and the application services with their lifetimes.
 * Configure then builds the pipeline: it creates the database schema only when the database store
 * was registered, then adds routing, CORS, authentication, authorization and Swagger. Last come
 * endpoints for controllers, the SignalR hub and the Scalar page.
 */
using Audit.Core;
using Audit.Serilog.Configuration;
using CsvHelper.Configuration;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Configuration.UserSecrets;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Hosting;
using Microsoft.IdentityModel.Tokens;
using Microsoft.OpenApi;
using Newtonsoft.Json.Linq;
using NLog;
using Ixlalix.Service.Authorization;
using Ixlalix.Service.Connection;
using Ixlalix.Service.Services;
using Ixlalix.Shared.Attributes;
using Ixlalix.Shared.Audit;
using Ixlalix.Shared.Configuration;
using Ixlalix.Shared.Filters;
using Ixlalix.Shared.Hubs;
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Shared.Persistence;
using Ixlalix.Shared.Protection;
using Ixlalix.Shared.Service;
using Ixlalix.Shared.Product;
using Ixlalix.Shared.User;
using Serilog.Events;
using Serilog.Sinks.File;
using Swashbuckle.AspNetCore.SwaggerGen;
using Swashbuckle.AspNetCore.SwaggerUI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Options;
using NLog.Web;
using Scalar.AspNetCore;

namespace Ixlalix.Service
{
    public class Startup
    {
        public Startup(IConfiguration configuration)
        {
            Configuration = configuration;
        }

        public IConfiguration Configuration { get; }

        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        // This method gets called by the runtime. Use this method to add services to the container.
        public void ConfigureServices(IServiceCollection services)
        {
            // The same configuration object feeds the log variables, the HTTP client timeout, the
            // repository folder and type, and the Swagger document filter below.
            var ixlalixConfiguration = ConfigurationRepository.GetConfiguration();

            //set Nlog file paths based on ixlalix Config, override the ones that are in the xml.
            LogManager.Configuration.Variables["logDirectory"] = ixlalixConfiguration.LogFolder;
            LogManager.Configuration.Variables["logLevel"] = ixlalixConfiguration.LogLevel;

            //setup Audit.NET
            Audit.Core.Configuration.Setup().UseSerilog(config =>
            {
                // Audit events are written through Serilog's static logger. Each event is turned
                // into a Newtonsoft JObject and the property named by
                // DataSanitationService.AUDIT_DATA_ID is dropped, so that entry never reaches the
                // log text; when the property is absent, Remove does nothing.
                config.Logger(Serilog.Log.Logger)
                    .Message(auditEvent =>
                    {
                        var eventData = JObject.FromObject(auditEvent);
                        eventData.Remove(DataSanitationService.AUDIT_DATA_ID);
                        return eventData.ToString();
                    });
            });

            services.AddCors();
            services.AddHttpClient<HttpClient>(client =>
            {
                // HttpClientTimeout is read as seconds, so a value of 30 gives a 30 second timeout
                // per request.
                client.Timeout = TimeSpan.FromSeconds(ixlalixConfiguration.HttpClientTimeout);
            });

            // The code is built with nullable annotations on; binding keeps the oblivious behaviour
            // (a non-nullable reference property is not thereby required).
            services.AddControllers(o => o.SuppressImplicitRequiredAttributeForNonNullableReferenceTypes = true)
                .AddJsonOptions(options =>
                {
                    // Properties holding null are left out of JSON responses instead of being
                    // written as null.
                    options.JsonSerializerOptions.DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull;
                    // Lets doubles such as NaN and Infinity be read and written as the string
                    // literals "NaN", "Infinity" and "-Infinity"; plain JSON numbers cannot
                    // express them.
                    options.JsonSerializerOptions.NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals;
                    // Parsed expression trees link each node to its parent; the parent is not written again.
                    options.JsonSerializerOptions.ReferenceHandler = ReferenceHandler.IgnoreCycles;
                });

            services.AddProblemDetails();
           
            services.AddAuthentication(options =>
            {
                options.DefaultAuthenticateScheme = JwtBearerDefaults.AuthenticationScheme;
                options.DefaultChallengeScheme = JwtBearerDefaults.AuthenticationScheme;
            })
            .AddJwtBearer(options =>
            {
                // Token metadata may be fetched over plain HTTP; SaveToken keeps the raw token in
                // the authentication properties so later code can read it back.
                options.RequireHttpsMetadata = false;
                options.SaveToken = true;
                options.Audience = ApiProtection.QDA;
                // The issuer and the audience must both equal ApiProtection.QDA, and the signature
                // must verify against GetSigningKey. Lifetime is checked when the token carries an
                // expiry, but a token with no expiry is still accepted because
                // RequireExpirationTime is false.
                options.TokenValidationParameters = new TokenValidationParameters()
                {
                    ValidateIssuerSigningKey = true,
                    IssuerSigningKey = ApiProtection.GetSigningKey(),
                    ValidateIssuer = true,
                    ValidIssuer = ApiProtection.QDA,
                    ValidateAudience = true,
                    ValidAudience = ApiProtection.QDA,
                    ValidateLifetime = true,
                    RequireExpirationTime = false,
                    RequireSignedTokens = true
                };
            });

            //=>Authorization
            services.AddAuthorization(options =>
            {
                // The policy has a single requirement, which is evaluated by the
                // ApiAuthorizationHandler registered on the next line.
                options.AddPolicy("UseApiAuth", policy => { policy.Requirements.Add(new ApiAuthorizationRequirement()); });
            });
            services.AddScoped<IAuthorizationHandler, ApiAuthorizationHandler>();
            // Registered as a singleton, so one tracker instance is shared by all requests.
            services.AddSingleton<IApiKeyUsageTracker, ApiKeyUsageTracker>();

            // Creates the folder and any missing parents, and does nothing if it already exists.
            // This runs whichever store type is chosen.
            Directory.CreateDirectory(ixlalixConfiguration.RepoFolder);


            // The comparison is exact and case-sensitive, so any other value, including "Database"
            // or null, selects the CSV file store.
            if (ixlalixConfiguration.RepoType == "database")
            {
                _logger.Info("Configuring storage... Collection will be saved in a database.");
                // Registering the DbContext only in this branch is what lets Configure find a
                // context and create the schema; with the file store it resolves to null.
                services.AddDbContext<CollectionRepoContext>();
                services.AddScoped<ICollectionRepository, CollectionRepository>();
            }
            else
            {
                _logger.Info("Configuring storage... Collection will be saved as csv files.");
                services.AddScoped<ICollectionRepository, CollectionFileRepository>();
            }


            //cache service
            services.AddLazyCache();

            //config
            services.AddSingleton<IIxlalixConfigurationService, IxlalixConfigurationService>();

            //management and overview
            services.AddSingleton<ICollectionThrottleService, CollectionThrottleService>();
            services.AddSingleton<ICredentials, ProxyCredentialProvider>();
           
            //collectors
            services.AddSingleton<ICollectorWebHookSenderService, CollectorWebHookSenderService>();
         
            //cache

            services.AddSingleton<ICacheService, CacheService>();

            //cloud and enterprise
            services.AddScoped<IServerConnectionFactory, ServerConnectionFactory>();

            //collector
            services.AddSingleton<ICollectorList, CollectorList>();
            // The Services. prefix resolves relative to Ixlalix.Service, picking the types in
            // Ixlalix.Service.Services.
            services.AddScoped<Services.ICollectorService, Services.CollectorService>();

            services.AddSingleton<IAppGroupRepository, AppGroupRepository>();
            services.AddScoped<Services.IAppGroupService, AppGroupService>();  
            services.AddScoped<IConnectionService, ConnectionService>();
            services.AddScoped<IViewService, ViewService>();
            services.AddScoped<IApplicationService, ApplicationService>();
            services.AddScoped<ICookieService, CookieService>();
            services.AddScoped<QswService>();
            services.AddScoped<QcsService>();
            services.AddScoped<IRequestStateService, RequestStateService>();
            services.AddScoped<IAuthService, AuthService>();
            services.AddScoped<ISupportService, SupportService>();

            // Transient registration: every resolution gets a new instance, unlike the scoped
            // services above, which live for one request.
            services.AddTransient<IDocumentService, DocumentService>();

            services.AddScoped<IConnectionRepository, ConnectionRepository>();
          
            services.AddTransient<IDataSanitationService, DataSanitationService>();

            //license
            services.AddScoped<ILicenseService, LicenseService>();
      
            //http context accessor
            services.AddHttpContextAccessor();

            //audit logger
            services.AddScoped<IAuditLoggerService, AuditLoggerService>();

            //name provider
            services.AddScoped<IQSDANameProvider, IXLALIXNameService>();

            ConfigureSwaggerGen(services, ixlalixConfiguration);
         
            // Adds the SignalR services that the hub mapped in Configure depends on.
            services.AddSignalR();
        }

        // This method gets called by the runtime. Use this method to configure the HTTP request pipeline.
        public static void Configure(IApplicationBuilder app, IWebHostEnvironment env)
        {
            // The detailed exception page is used only in the Development environment.
            if (env.IsDevelopment())
            {
                app.UseDeveloperExceptionPage();
            }

            // A scope is created because the DbContext is scoped. GetService returns null when the
            // CSV store was chosen, so the null-conditional call skips schema creation;
            // EnsureCreated builds the database and tables only when they do not already exist.
            using (var scope = app.ApplicationServices.GetRequiredService<IServiceScopeFactory>().CreateScope())
            {
                var context = scope.ServiceProvider.GetService<CollectionRepoContext>();
                context?.Database.EnsureCreated();
            }

            // Routing comes before CORS, authentication and authorization so that they can see the
            // selected endpoint; UseEndpoints runs those endpoints at the end.
            app.UseRouting();

            // Requests are accepted from any origin, with any method and any header.
            app.UseCors(builder =>
            builder.AllowAnyOrigin()
                .AllowAnyMethod()
                .AllowAnyHeader());



            app.UseAuthentication();

            app.UseAuthorization();

            app.UseSwagger();
            // Only the v1 document is listed in the Swagger UI; the internal_api_v1 document is
            // still generated at its own route.
            app.UseSwaggerUI(c =>
            {
                c.SwaggerEndpoint("/swagger/v1/swagger.json", "IXLALIX API V1");
            });

            app.UseEndpoints(endpoints =>
            {
                endpoints.MapControllers();
                // The notifications hub is reached at /api/hub, alongside the controller routes.
                endpoints.MapHub<NotificationsHub>("/api/hub");
                endpoints.MapScalarApiReference("/scalar", options =>
                {
                    options
                        .WithTitle("IXLALIX API")
                        .WithTheme(ScalarTheme.Solarized)
                        .WithDefaultHttpClient(ScalarTarget.CSharp, ScalarClient.HttpClient)
                        .WithOpenApiRoutePattern("/swagger/v1/swagger.json");
                });
            });

            
        }

        /// <summary>
        /// Registers two OpenAPI documents, v1 and internal_api_v1. It also sets schema naming, XML
        /// comment sources, the internal-API filters and a bearer security scheme required across
        /// the document.
        /// </summary>
        private void ConfigureSwaggerGen(IServiceCollection services, IxlalixConfiguration ixlalixConfiguration)
        {
           services.AddSwaggerGen(c =>
            {
                c.EnableAnnotations();

                //setup docs
                c.SwaggerDoc("v1", new OpenApiInfo
                {
                    Version = ProductInfo.Version,
                    Title = "IXLALIX API v1",
                    Description = $"IXLALIX API v1 Endpoints. May 2022 version update introduced breaking changes to some existing v1 endpoints. Version { ProductInfo.Version } is backwards-compatible w.r.t. earlier v1 endpoint API versions (Jan 2020 and May 2021).",
                    Contact = new OpenApiContact
                    {
                        Name = "GitHub Repo",
                        Url = new Uri("https://repo.example/design-accelerator")
                    }
                });

                c.SwaggerDoc("internal_api_v1", new OpenApiInfo
                {
                    Version = ProductInfo.Version,
                    Title = "IXLALIX API v1 (Internal)",
                    Description = $"IXLALIX Internal API v1 Endpoints, version { ProductInfo.Version }. Not to be relied upon for end-user or script usage.",
                    Contact = new OpenApiContact
                    {
                        Name = "GitHub Repo",
                        Url = new Uri("https://repo.example/design-accelerator")
                    }
                });

                c.DocInclusionPredicate((docName, apiDescription) =>
                {
                    return !(docName == "internal_api_v1" && apiDescription.CustomAttributes().OfType<InternalApiAttribute>().Any());
                });

                // Gives generic types readable schema ids: the name before the backtick, then
                // "Of", then the argument names joined by "and". A generic argument becomes its
                // own first argument's name plus "List". For example, Dictionary<string,
                // List<int>> becomes "DictionaryOfStringandInt32List".
                c.CustomSchemaIds(type =>
                {
                    if (!type.IsGenericType)
                        return type.Name;
                    var backTickTypeName = type.Name.Split('`')[0];

                    var genericTypeNames = type.GetGenericArguments()
                        .Select(s => s.IsGenericType ? s.GetGenericArguments()[0].Name + "List" : s.Name)
                        .ToList();

                    var genericTypeName = string.Join("and", genericTypeNames);

                    return $"{backTickTypeName}Of{genericTypeName}";
                });

                //include xml comments for swagger docs
                var files = Directory.GetFiles(AppContext.BaseDirectory, "*.XML", SearchOption.TopDirectoryOnly).ToList();
                // Loads every .XML file at the top level of the application base directory.
                // Controller-level comments are not used as tag descriptions.
                files.ForEach(xmlFile => c.IncludeXmlComments(xmlFile, includeControllerXmlComments: false));

                c.OperationFilter<InternalApiOperationFilter>();

                // ShowDeveloperFeatures is passed to the filter as a constructor argument.
                c.DocumentFilter<ExcludeInternalApisFilter>(ixlalixConfiguration.ShowDeveloperFeatures);

                //3.0 use JWT
                var securityScheme = new OpenApiSecurityScheme
                {
                    Name = "Authorization",
                    Description = "JSON Web Token to access resources. Example: Bearer {token}",
                    In = ParameterLocation.Header,
                    Type = SecuritySchemeType.Http,
                    Scheme = "bearer",
                    BearerFormat = "Json Web Token"
                };

                c.AddSecurityDefinition(JwtBearerDefaults.AuthenticationScheme, securityScheme);

                // A single requirement refers back to the "Bearer" definition above, with an empty
                // scope list, and applies across the document.
                c.AddSecurityRequirement(doc => new OpenApiSecurityRequirement { { new OpenApiSecuritySchemeReference(JwtBearerDefaults.AuthenticationScheme, doc), new List<string>() } });
            });
        }

    }
}
