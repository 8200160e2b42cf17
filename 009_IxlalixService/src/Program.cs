/*
 * Starts the service. NLog is configured from app settings first, then the stored configuration
 * supplies the log folder for a Serilog file logger set as the global Log.Logger. A generic host
 * with a Kestrel web server is then built and run until shutdown. The host runs as a Windows
 * service unless a debugger is attached or --console is passed. Both logging systems are flushed
 * in finally, whether the host exits normally or startup throws.
 */
using System;
using System.Linq;
using System.Net;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using NLog;
using NLog.Web;
using Ixlalix.Shared.Persistence;
using Serilog;
using Serilog.Events;
using System.IO;

namespace Ixlalix.Service;

public class Program
{
    public static void Main(string[] args)
    {
        var logger = LogManager.Setup().LoadConfigurationFromAppSettings().GetCurrentClassLogger();

        try
        {
            var config = ConfigurationRepository.GetConfiguration();

            // Serilog
            var serilogLogger = new LoggerConfiguration()
                .MinimumLevel.Verbose()  //  Capture all levels
                .Enrich.FromLogContext()  // Include contextual information
                .WriteTo.File(
                    path: Path.Combine(config.LogFolder, "Qlik_Sense_Documentation_Agent.log"),
                    rollingInterval: RollingInterval.Month,   // Rotate log files monthly
                    fileSizeLimitBytes: 1_073_741_824,        // Set max file size (1 GB)
                    retainedFileCountLimit: 31           // Keep the last 31 files
                )
                .CreateLogger();

            Log.Logger = serilogLogger;

            // Run blocks until the host stops, so the debug line below is reached only on a normal
            // shutdown.
            CreateHostBuilder(args).Build().Run();

            logger.Debug("Stopped service");
        }
        catch (Exception ex)
        {
            // NLog: catch setup errors
            logger.Error(ex, "Service startup failed");
            // Rethrown after logging so the process still fails; the finally block flushes both
            // loggers first.
            throw;
        }
        finally
        {
            LogManager.Shutdown();

            // Flush and close Serilog
            Log.CloseAndFlush();
        }
    }

    public static IHostBuilder CreateHostBuilder(string[] args)
    {
        var ixlalixConfig = ConfigurationRepository.GetConfiguration();

        // For example, a run under a debugger or with "--console" gives false, so
        // UseWindowsService is skipped.
        var isService = !(System.Diagnostics.Debugger.IsAttached || args.Contains("--console"));

        var host = Host.CreateDefaultBuilder(args)
            .ConfigureWebHostDefaults(webBuilder =>
            {

                webBuilder.UseStartup<Startup>()
                .UseUrls($"http://{IPAddress.Loopback}:{ixlalixConfig.ApiPort}")
                .ConfigureKestrel(options =>
                {
                    options.Limits.MaxRequestBodySize = int.MaxValue; // if don't set default value is 30 MB
                });
            })
            .ConfigureLogging(logging =>
            {
                logging.ClearProviders();
                logging.SetMinimumLevel(Microsoft.Extensions.Logging.LogLevel.Trace);
            })
            .UseNLog();  // NLog: Setup NLog for Dependency injection

        if (isService)
        {
            host.UseWindowsService();

        }

        return host;
    }
}
