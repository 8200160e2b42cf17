/*
 * Starts a Qlik engine process and the service once per test class, registers a connection to that
 * engine through the service's API, and keeps the server address and API key as CLI options. Each
 * test then runs the CLI's real entry point in this process with those options appended and reads
 * the exit code and plain-text console output.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Ixlalix.Cli.Commands;
using Ixlalix.Service;
using Ixlalix.Shared.Persistence;
using Ixlalix.Shared.Protection;
using Microsoft.Extensions.Hosting;
using Spectre.Console;

namespace Ixlalix.Tests.Cli;

/// <summary>
/// The service and the stand-in Qlik server, started once for the CLI tests, with a connection
/// named "StandIn" and an API key the CLI sends.
/// </summary>
public sealed class CliFixture : IAsyncLifetime
{
    public IHost Host = null!;
    public Process StandIn = null!;
    public string[] Options = [];

    /// <summary>
    /// Binding to port 0 makes the OS choose an unused loopback port; the port is read back and the
    /// listener released so the caller can bind it.
    /// </summary>
    internal static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public async Task InitializeAsync()
    {
        // A fresh temporary folder per fixture, exposed as XDG_DATA_HOME, keeps the configuration
        // and keys that ConfigurationRepository and ApiProtection write apart from other runs.
        var folder = Directory.CreateTempSubdirectory("ixlalix-cli-tests").FullName;
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
        NLog.LogManager.Configuration ??= new NLog.Config.LoggingConfiguration();

        // Four levels above the test output folder (bin/<configuration>/net10.0/) is where the
        // stubs folder is looked up.
        var root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
        var apps = Directory.CreateDirectory(Path.Combine(folder, "apps")).FullName;
        // The engine serves copies of the app files from the temporary folder.
        foreach (var file in Directory.GetFiles(Path.Combine(root, "stubs/QlikEngine/apps"))) File.Copy(file, Path.Combine(apps, Path.GetFileName(file)));
        var qlikPort = FreePort();
        // The build configuration folder is taken from the test output path: for
        // ".../bin/Debug/net10.0/" the trimmed directory name is ".../bin/Debug", giving "Debug",
        // so the engine dll comes from the same configuration. "--https-port none" leaves only the
        // plain HTTP port.
        StandIn = Process.Start(new ProcessStartInfo("dotnet", [Path.Combine(root, "stubs/QlikEngine/bin", Path.GetFileName(Path.GetDirectoryName(AppContext.BaseDirectory.TrimEnd('/')))!, "net10.0/QlikEngine.dll"), "--apps", apps, "--port", qlikPort.ToString(), "--https-port", "none"]) { RedirectStandardOutput = true })!;
        // Waiting for the engine's first line of output is the readiness signal before the
        // connection is registered.
        await StandIn.StandardOutput.ReadLineAsync();

        // Port and authentication are saved before the host is built, so the started service
        // listens on this port and requires a key.
        var config = ConfigurationRepository.GetConfiguration();
        config.ApiPort = FreePort();
        config.ApiAuth = true;
        ConfigurationRepository.SaveConfiguration(config);
        Host = Program.CreateHostBuilder(["--console"]).Build();
        await Host.StartAsync();

        // The key, valid for one day, is sent both for the setup call here and, through Options,
        // by every CLI run.
        var token = ApiProtection.GenerateUserApiKey("cli", DateTime.UtcNow.AddDays(1));
        var server = $"http://127.0.0.1:{config.ApiPort}";
        using var client = new HttpClient();
        client.DefaultRequestHeaders.Authorization = new("Bearer", token);
        // A HEADER connection to the engine on its chosen port, identifying the user through the
        // X-Qlik-User header.
        var connection = $"{{\"name\":\"StandIn\",\"connectionType\":\"HEADER\",\"host\":\"localhost\",\"port\":{qlikPort},\"isSecure\":false,\"qlikHeaderName\":\"X-Qlik-User\",\"userId\":\"admin\",\"userDirectory\":\"LOCAL\"}}";
        (await client.PutAsync(server + "/api/v1/connections", new StringContent(connection, Encoding.UTF8, "application/json"))).EnsureSuccessStatusCode();
        Options = ["--server", server, "--api-key", token];
    }

    public async Task DisposeAsync()
    {
        // The host gets five seconds to stop before the engine process is killed.
        await Host.StopAsync(new CancellationTokenSource(5000).Token);
        StandIn.Kill();
    }
}

/// <summary>
/// ixlalix-cli through its own entry point (Program.cs's CommandApp and exception handler) against
/// the service hosted in the test.
/// </summary>
[Collection("XdgDataHome")]
public class CliTests(CliFixture fixture) : IClassFixture<CliFixture>
{
    /// <summary>
    /// Swaps the global AnsiConsole for one writing to a StringWriter with no ANSI codes and no
    /// prompts, then invokes the CLI assembly's entry point by reflection on a pool thread, casting
    /// its return value to the exit code.
    /// </summary>
    private async Task<(int Code, string Output)> Cli(params string[] args)
    {
        var output = new StringWriter();
        AnsiConsole.Console = AnsiConsole.Create(new AnsiConsoleSettings { Out = new AnsiConsoleOutput(output), Ansi = AnsiSupport.No, Interactive = InteractionSupport.No });
        var code = await Task.Run(() => (int)typeof(RootCommand).Assembly.EntryPoint!.Invoke(null, [args.Concat(fixture.Options).ToArray()])!);
        return (code, output.ToString());
    }

    [Fact]
    public async Task Collectors_create_waits_then_view_shows_the_app()
    {
        var (code, output) = await Cli("collectors", "create", "a1b2c3d4-0001-4a5b-8c9d-0123456789ab", "-c", "StandIn");
        Assert.True(code == 0, output);
        // The collector ID is read from the completion message so the next call can view that
        // collection.
        var id = Regex.Match(output, "Collection complete. ID: (\\S+)").Groups[1].Value;

        (code, output) = await Cli("collectors", "view", id, "variables", "--json");
        Assert.Equal(0, code);
        // With --json the variables view is a JSON array, searched for the variable the app
        // defines.
        Assert.Contains(JsonDocument.Parse(output).RootElement.EnumerateArray(), v => v.GetProperty("name").GetString() == "vReloadYear");
    }

    [Fact]
    public async Task Connections_test_reaches_the_stand_in()
    {
        var (code, output) = await Cli("connections", "test", "StandIn");
        Assert.True(code == 0, output);
        Assert.Contains("Connection OK", output);
    }

    [Fact]
    public async Task Unknown_collector_exits_1_and_a_missing_argument_minus_1()
    {
        // An unknown ID ends with exit code 1 and a "not found" message, while leaving out the
        // required ID ends with -1.
        var (code, output) = await Cli("collectors", "show", "no-such-id");
        Assert.Equal(1, code);
        Assert.Contains("not found", output);
        Assert.Equal(-1, (await Cli("collectors", "show")).Code);
    }
}
