/*
 * Runs service jobs that need no Qlik server, expression parsing and the support package, against
 * an in-process host started with an API key, each test in a new temporary settings folder.
 */
using System.IO.Compression;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using Ixlalix.Shared.Protection;
using Microsoft.Extensions.Hosting;

namespace Ixlalix.Tests.Service;

/// <summary>Service jobs that need no Qlik server, through the started service.</summary>
[Collection("XdgDataHome")]
public class ServiceJobsTests
{
    public ServiceJobsTests()
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("ixlalix-jobs-tests").FullName);
    }

    internal static async Task<(IHost Host, HttpClient Client)> StartWithKey()
    {
        // The key is generated first and sent as a Bearer header on the client StartService
        // returns, so every request in these tests is authenticated.
        var token = ApiProtection.GenerateUserApiKey("jobs", DateTime.UtcNow.AddDays(1));
        var (host, client) = await ServiceApiTests.StartService();
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
        return (host, client);
    }

    [Fact]
    public async Task Parseexpression_answers_the_tree_or_the_parse_error()
    {
        var (host, client) = await StartWithKey();
        using (host)
        {
            // The body is a JSON string; a division parses to a tree whose first child is a
            // BinaryNumericExpression.
            var ok = await (await client.PostAsJsonAsync("/api/v1/apps/parseexpression", "Sum(Sales)/Count(OrderID)")).Content.ReadFromJsonAsync<JsonElement>();
            Assert.True(ok.GetProperty("isSuccessful").GetBoolean());
            Assert.Equal("BinaryNumericExpression", ok.GetProperty("data").GetProperty("children")[0].GetProperty("type").GetString());

            // A parse error still answers with a body, carrying isSuccessful false and the error
            // message; the status code is not checked.
            var bad = await (await client.PostAsJsonAsync("/api/v1/apps/parseexpression", "Sum(Sales")).Content.ReadFromJsonAsync<JsonElement>();
            Assert.False(bad.GetProperty("isSuccessful").GetBoolean());
            Assert.StartsWith("Unable to parse expression", bad.GetProperty("message").GetString());
            await host.StopAsync();
        }
    }

    [Fact]
    public async Task Support_package_holds_logs_config_status_and_licence()
    {
        // The service's log file, as Program.Main's loggers leave it in LogFolder.
        var logFolder = Directory.CreateDirectory(Ixlalix.Shared.Persistence.ConfigurationRepository.GetConfiguration().LogFolder).FullName;
        // The log file is written before the host starts so the package has a log to collect.
        File.WriteAllText(Path.Combine(logFolder, "IxlalixService.log"), "started");
        var (host, client) = await StartWithKey();
        using (host)
        {
            // A DESKTOP connection is saved first so connection settings exist when the package is
            // built.
            await client.PutAsJsonAsync("/api/v1/connections", new { Name = "local", ConnectionType = "DESKTOP" });
            var response = await client.GetAsync("/api/v1/support/supportpackage");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            using var zip = new ZipArchive(await response.Content.ReadAsStreamAsync());
            var names = zip.Entries.Select(e => e.FullName).ToList();
            // The four files must be among the entries; other entries are allowed.
            Assert.Subset(names.ToHashSet(), new HashSet<string> { "License.txt", "IxlalixServiceStatus.txt", "ixlalix-config.json", "ServerConnection.json" });
            // Log entries sit under a "Logs\" prefix with a backslash separator.
            Assert.Contains(names, n => n.StartsWith(@"Logs\"));
            await host.StopAsync();
        }
    }
}
