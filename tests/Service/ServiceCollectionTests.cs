/*
 * Runs the sample app Sales Analysis end to end through the running service over HTTP, and also
 * checks a few pieces in-process. The tests cover collection, views, the webhook, export and
 * import, the CSV and HTML exports, app-list paging and the connection test. Most tests use Client
 * and Collect to create a collector and wait for it, then read its views through View. The tests
 * share the fixture's service and its XDG data home through the collection attribute. The
 * webhook-sender and link-table tests build their objects directly instead.
 */
using System.IO.Compression;
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Ixlalix.Service.Services;
using Ixlalix.Service.ViewModels.Export;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Shared.Persistence;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting.Internal;
using Microsoft.Extensions.Logging.Abstractions;
using Ixlalix.Shared.Service;
using Ixlalix.Tests.Cli;

namespace Ixlalix.Tests.Service;

/// <summary>
/// A collection of the sample app Sales Analysis through the started service and the stand-in
/// Qlik server (the CLI tests' fixture), its views, export and import, CSV views and HTML report.
/// </summary>
[Collection("XdgDataHome")]
public class ServiceCollectionTests(CliFixture fixture) : IClassFixture<CliFixture>
{
    private HttpClient Client()
    {
        // Options[1] serves as the service's base address and Options[3] as its bearer token, so
        // each client can call the authorised API.
        var client = new HttpClient { BaseAddress = new Uri(fixture.Options[1]) };
        client.DefaultRequestHeaders.Authorization = new("Bearer", fixture.Options[3]);
        return client;
    }

    private static async Task<string> Collect(HttpClient client, string replyEndpoint = "")
    {
        // An empty reply endpoint means no webhook is given. The empty CollectorOptions object
        // sends default options.
        var created = await client.PostAsJsonAsync("/api/v1/collectors", new { AppId = "a1b2c3d4-0001-4a5b-8c9d-0123456789ab", ReplyEndpoint = replyEndpoint, CollectorOptions = new { } });
        var id = (await created.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("id").GetString()!;
        // Polls at most 120 times with a 250 ms pause, about 30 seconds in all. The id is returned
        // even if the collector never turns ready, and the later view assertions then fail
        // instead.
        for (var i = 0; i < 120 && !(await client.GetFromJsonAsync<JsonElement>("/api/v1/collectors/" + id)).GetProperty("isReady").GetBoolean(); i++)
            await Task.Delay(250);
        return id;
    }

    /// <summary>
    /// Every view answer wraps its rows in a "data" property, and only that array is returned.
    /// </summary>
    private static async Task<JsonElement> View(HttpClient client, string id, string view) =>
        (await client.GetFromJsonAsync<JsonElement>($"/api/v1/collectors/{id}/views/{view}")).GetProperty("data");

    [Fact]
    public async Task Collection_gives_the_app_views_and_flags_and_calls_the_webhook()
    {
        using var client = Client();
        // A local HttpListener on a free port takes the collector's webhook call.
        using var hook = new HttpListener();
        var hookUrl = $"http://127.0.0.1:{CliFixture.FreePort()}/done/";
        hook.Prefixes.Add(hookUrl);
        hook.Start();
        // The wait for the request starts before the collector is created, so the reply that comes
        // once collection ends is caught.
        var call = hook.GetContextAsync();
        var id = await Collect(client, hookUrl);

        // Unlicensed: the unpublished sheet of the published app is left out.
        Assert.Equal(1, (await View(client, id, "sheets")).GetArrayLength());
        // These counts are fixed by the sample app that the fixture serves.
        Assert.Equal(9, (await View(client, id, "vizobjects")).GetArrayLength());
        Assert.Equal(17, (await View(client, id, "fields")).GetArrayLength());
        Assert.Equal(6, (await View(client, id, "tables")).GetArrayLength());
        Assert.Equal(11, (await View(client, id, "variables")).GetArrayLength());
        // The synthetic key of the sample app joins these two fields, listed in this order.
        Assert.Equal("OrderID,ProductID", (await View(client, id, "synkeys"))[0].GetProperty("fieldnames").GetString());
        var flag = (await View(client, id, "flags")).EnumerateArray().First(f => f.GetProperty("type").GetString() == "SyntheticTable");
        // Flag details are fetched by the integer id of the SyntheticTable flag found just above.
        var details = await client.GetFromJsonAsync<JsonElement>($"/api/v1/collectors/{id}/views/flagdetails/{flag.GetProperty("id").GetInt32()}");
        Assert.NotEmpty(details[0].EnumerateArray());

        // Throws a TimeoutException if the service has not called the webhook within 10 seconds.
        var context = await call.WaitAsync(TimeSpan.FromSeconds(10));
        var reply = await JsonSerializer.DeserializeAsync<JsonElement>(context.Request.InputStream);
        // Closing the response answers the service's request, so its sender does not hang.
        context.Response.Close();
        Assert.Equal(id, reply.GetProperty("CollectorId").GetString());
        Assert.Equal("Ready", reply.GetProperty("Status").GetString());
    }

    [Fact]
    public void Web_hook_sender_is_made_while_its_hub_is_unreachable()
    {
        var configuration = new IxlalixConfigurationService();
        // A free port gives the sender a hub address that nothing listens on.
        configuration.GetConfiguration().ApiPort = CliFixture.FreePort();
        using var services = new ServiceCollection().AddHttpClient().BuildServiceProvider();
        var sender = new CollectorWebHookSenderService(NullLogger<ICollectorWebHookSenderService>.Instance, configuration,
            services.GetRequiredService<IHttpClientFactory>(), new ApplicationLifetime(NullLogger<ApplicationLifetime>.Instance));
        // The test passes if building the sender and adding a collector throw nothing, even though
        // the endpoint cannot be reached.
        sender.AddCollector("c1", "http://127.0.0.1:9/done/");
    }

    [Fact]
    public async Task Export_delete_import_and_load_give_the_collection_back()
    {
        using var client = Client();
        var id = await Collect(client);
        // The export is read as zip bytes before the delete, so the same collection can be brought
        // back.
        var zip = await client.GetByteArrayAsync($"/api/v1/collectors/{id}/export");
        (await client.DeleteAsync("/api/v1/collectors/" + id)).EnsureSuccessStatusCode();

        // The import body is the zip as a Base64 string, sent as a JSON string.
        var imported = await client.PostAsJsonAsync("/api/v1/collectors/import", Convert.ToBase64String(zip));
        Assert.Equal(HttpStatusCode.OK, imported.StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await client.PostAsJsonAsync($"/api/v1/collectors/{id}/load", new { })).StatusCode);
        // Waits at most 40 × 250 ms, about 10 seconds, for the loaded collection to turn ready.
        for (var i = 0; i < 40 && !(await client.GetFromJsonAsync<JsonElement>("/api/v1/collectors/" + id)).GetProperty("isReady").GetBoolean(); i++)
            await Task.Delay(250);
        // The field count matches the freshly collected app, which shows the import and load
        // restored the metadata.
        Assert.Equal(17, (await View(client, id, "fields")).GetArrayLength());
    }

    [Fact]
    public async Task Exportviews_and_html_report()
    {
        using var client = Client();
        var id = await Collect(client);
        using var views = new ZipArchive(await client.GetStreamAsync($"/api/v1/collectors/{id}/exportviews"));
        Assert.Contains(views.Entries, e => e.Name.EndsWith("_Tables.csv"));

        // The HTML report needs a template in the report template path of the default project
        // configuration, so the directory is created first.
        var templates = Directory.CreateDirectory(ConfigurationRepository.GetDefaultProjectConfiguration().ProjectProperties.ReportTemplatePath).FullName;
        // The path climbs four levels from the test output directory to the service project's
        // templates. Passing true overwrites a copy left by an earlier run.
        File.Copy(Path.Combine(AppContext.BaseDirectory, "../../../../009_IxlalixService/Templates/default.search.hbs"), Path.Combine(templates, "default.search.hbs"), true);
        var html = await client.GetStringAsync($"/api/v1/collectors/{id}/html");
        Assert.Contains("<h1>Sales Analysis</h1>", html);

        // One flag row per flag type (each type has its own label).
        var types = (await View(client, id, "flags")).EnumerateArray().Select(f => f.GetProperty("type").GetString()).Distinct().Count();
        // Cuts the HTML between the Flags and Sheets headings, so only the flag table's rows are
        // counted.
        var flagTable = html[html.IndexOf("<h2>Flags</h2>")..html.IndexOf("<h2>Sheets</h2>")];
        // Splitting on "<tr>" gives one more piece than there are rows, hence the - 1. For
        // example, with 3 flag types the table must hold 4 rows, so Split returns 5 pieces.
        Assert.Equal(types + 1, flagTable.Split("<tr>").Length - 1);
    }

    [Fact]
    public void Link_table_rows_hold_only_their_own_keys()
    {
        var top = new MetaId { Type = "Sheet", Id = 1 };
        top.ChildMetaIds.Add(new MetaId { Type = "Field", Id = 2 });
        top.ChildMetaIds.Add(new MetaId { Type = "Function", Id = 3 });
        var model = new MetaModel();
        model.MetaIds.Add(top);
        // The view is built in memory from a hand-made model, so the two null dependencies are
        // never used by this view.
        var rows = new ViewService(NullLogger<ViewService>.Instance, null!, null!)
            .GetView(model, ViewType.LinkTable_Export)!.Cast<ExportLinkTableViewModel>().ToList();
        Assert.Single(rows, r => r.Key_Field == "2");
        Assert.Single(rows, r => r.Key_Function == "3");
        // A key that a row does not hold is the empty string, so no row may have both a field key
        // and a function key.
        Assert.DoesNotContain(rows, r => r.Key_Field != "" && r.Key_Function != "");
    }

    [Fact]
    public async Task App_list_merges_every_page_once()
    {
        using var client = Client();
        // Reuses the port of the first configured connection, so the new connection reaches the
        // same server.
        var port = (await client.GetFromJsonAsync<JsonElement>("/api/v1/connections"))[0].GetProperty("port").GetInt32();
        // ApplistBatchSize = 1 makes the service fetch the app list one app per page.
        var paged = new { Id = "paged", ConnectionType = "HEADER", Host = "localhost", Port = port, IsSecure = false, QlikHeaderName = "X-Qlik-User", UserId = "u", ApplistBatchSize = 1 };
        (await client.PutAsJsonAsync("/api/v1/connections", paged)).EnsureSuccessStatusCode();
        var apps = (await client.GetFromJsonAsync<JsonElement>("/api/v1/apps?connectionId=paged")).GetProperty("data").GetProperty("appIdentifiers");
        // The two titles must come back once each and in server order after the pages are merged.
        Assert.Equal(["Sales Analysis", "HR Headcount"], apps.EnumerateArray().Select(a => a.GetProperty("title").GetString()));
    }

    [Fact]
    public async Task Connection_test_to_a_closed_port_gives_the_connection_error()
    {
        using var client = Client();
        var closed = new { ConnectionType = "HEADER", Host = "localhost", Port = 9, IsSecure = false, QlikHeaderName = "X-Qlik-User", UserId = "u" };
        var answer = await (await client.PostAsJsonAsync("/api/v1/connections/test", closed)).Content.ReadFromJsonAsync<JsonElement>();
        Assert.False(answer.GetProperty("isSuccessful").GetBoolean());
        // A connection failure is reported in the answer body, with isSuccessful false, instead of
        // as an HTTP error.
        Assert.StartsWith("Error establishing QRS connection", answer.GetProperty("message").GetString());
    }
}
