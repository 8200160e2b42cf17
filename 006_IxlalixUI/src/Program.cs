/*
 * Starts the UI web host, with NLog set up first so that a failure while building or running the
 * host is logged and then rethrown.
 */
using System;
using System.Net;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using NLog;
using NLog.Web;
using Ixlalix.Shared.Persistence;

namespace Ixlalix.UI;

/// <summary>
/// Entry point of the UI: hosts Startup on the configured UiPort.
/// </summary>
public class Program
{
    public static void Main(string[] args)
    {
        var logger = LogManager.Setup().LoadConfigurationFromAppSettings().GetCurrentClassLogger();
        try
        {
            CreateHostBuilder(args).Build().Run();
        }
        catch (Exception ex)
        {
            logger.Error(ex, "UI startup failed");
            throw;
        }
        finally
        {
            // Flushes NLog's targets on both normal exit and failure.
            LogManager.Shutdown();
        }
    }

    public static IHostBuilder CreateHostBuilder(string[] args)
    {
        // Read before the builder runs, since its UiPort is needed for the listening URL.
        var ixlalixConfig = ConfigurationRepository.GetConfiguration();
        return Host.CreateDefaultBuilder(args)
            .ConfigureWebHostDefaults(webBuilder =>
            {
                webBuilder.UseStaticWebAssets();
                webBuilder.UseStartup<Startup>()
                    .UseUrls($"http://{IPAddress.Loopback}:{ixlalixConfig.UiPort}");
            })
            .ConfigureLogging(logging =>
            {
                // Default providers are removed and the floor is set to Trace, leaving all
                // filtering to NLog, which UseNLog adds.
                logging.ClearProviders();
                logging.SetMinimumLevel(Microsoft.Extensions.Logging.LogLevel.Trace);
            })
            .UseNLog();
    }
}
