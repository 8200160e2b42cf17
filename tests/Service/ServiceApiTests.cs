/*
 * Starts the service host in this process on a free loopback port, or in one test as a separate
 * dotnet process, and checks its HTTP routes: a ping, API key authentication and disabling, and
 * shutdown by process ID. Each test gets a new temporary settings folder through the constructor.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using Ixlalix.Service;
using Ixlalix.Shared.Persistence;
using Ixlalix.Shared.Protection;
using Ixlalix.Tests.Cli;
using Microsoft.Extensions.Hosting;

namespace Ixlalix.Tests.Service;

/// <summary>
/// The service as Program/Startup join it, started on a free loopback port with its settings in a
/// folder of its own (XDG_DATA_HOME, so these run in the collection that runs alone).
/// </summary>
[Collection("XdgDataHome")]
public class ServiceApiTests
{
    /// <summary>
    /// xUnit creates a new instance for every test, so each test starts with an empty settings
    /// folder.
    /// </summary>
    public ServiceApiTests()
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("ixlalix-service-tests").FullName);
    }

    internal static async Task<(IHost Host, HttpClient Client)> StartService()
    {
        NLog.LogManager.Configuration ??= new NLog.Config.LoggingConfiguration();

        // Port and authentication are saved before the host is built, so the started host listens
        // on this port with authentication on.
        var port = CliFixture.FreePort();
        var config = ConfigurationRepository.GetConfiguration();
        config.ApiPort = port;
        config.ApiAuth = true;
        ConfigurationRepository.SaveConfiguration(config);

        var host = Program.CreateHostBuilder(["--console"]).Build();
        await host.StartAsync();
        // The returned client has no Authorization header; tests that need one add it.
        return (host, new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{port}") });
    }

    [Fact]
    public async Task Ping_answers()
    {
        var (host, client) = await StartService();
        using (host)
        {
            var response = await client.GetAsync("/api/v1/collectors/ping");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            await host.StopAsync();
        }
    }

    [Fact]
    public async Task Protected_route_needs_an_enabled_api_key()
    {
        // The key is created before the host starts and is looked up in the saved API
        // configuration by its token to get the ID the PATCH route needs.
        var token = ApiProtection.GenerateUserApiKey("test", DateTime.UtcNow.AddDays(1));
        var keyId = ConfigurationRepository.GetApiConfiguration().ApiKeys.Single(k => k.Token == token).Id;
        var (host, client) = await StartService();
        using (host)
        {
            // No header gives 401; a valid key gives 200; once the key is disabled the same key
            // gives 403 rather than 401.
            Assert.Equal(HttpStatusCode.Unauthorized, (await client.GetAsync("/api/v1/apikeys")).StatusCode);

            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            Assert.Equal(HttpStatusCode.OK, (await client.GetAsync("/api/v1/apikeys")).StatusCode);

            var disable = new StringContent("{\"enabled\":false}", Encoding.UTF8, "application/json");
            Assert.Equal(HttpStatusCode.OK, (await client.PatchAsync($"/api/v1/apikeys/{keyId}", disable)).StatusCode);
            Assert.Equal(HttpStatusCode.Forbidden, (await client.GetAsync("/api/v1/apikeys")).StatusCode);
            await host.StopAsync();
        }
    }

    [Fact]
    public async Task Service_process_ends_after_shutdown_stop_of_its_pid()
    {
        // The process gets a settings folder of its own: values this process protects need its key ring.
        var port = CliFixture.FreePort();
        var folder = Directory.CreateTempSubdirectory("ixlalix-service-process").FullName;
        // The process's configuration file turns authentication off, so no key is needed, and sets
        // the port to poll.
        File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(folder, "BelnoVia/IXLALIX")).FullName, "ixlalix-config.json"), $"{{\"ApiPort\":{port},\"ApiAuth\":false}}");
        // The service build is taken from the same configuration folder as the tests, found from
        // the test output path as in CliFixture.
        var bin = Path.Combine(AppContext.BaseDirectory, "../../../../009_IxlalixService/bin", Path.GetFileName(Path.GetDirectoryName(AppContext.BaseDirectory.TrimEnd('/')))!, "net10.0");
        var start = new ProcessStartInfo("dotnet", [Path.Combine(bin, "Ixlalix.Service.dll"), "--console"]) { WorkingDirectory = bin, RedirectStandardOutput = true };
        start.Environment["XDG_DATA_HOME"] = folder;
        using var service = Process.Start(start)!;
        // Reading the redirected output asynchronously keeps the child from blocking when the
        // output pipe fills.
        service.BeginOutputReadLine();
        using var client = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{port}") };
        try
        {
            // The collections list starts the service's own hub connection (the webhook sender).
            for (var i = 0; i < 120; i++)
                try { (await client.GetAsync("/api/v1/collectors")).EnsureSuccessStatusCode(); break; }
                catch (HttpRequestException) { await Task.Delay(250); }
            // After up to 120 tries 250 ms apart (about 30 seconds) the loop ends with or without
            // success; the shutdown call names this process's ID and answers with a JSON string.
            var stop = await client.PostAsync($"/shutdown/stop/{service.Id}", null);
            Assert.Equal("\"Stopping the service\"", await stop.Content.ReadAsStringAsync());
            // If the process has not exited within 20 seconds the cancellation throws and the test
            // fails; the finally block then kills it.
            await service.WaitForExitAsync(new CancellationTokenSource(TimeSpan.FromSeconds(20)).Token);
        }
        finally { if (!service.HasExited) service.Kill(); }
    }
}
