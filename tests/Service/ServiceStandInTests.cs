using System.Net;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using Ixlalix.Tests.Cli;

namespace Ixlalix.Tests.Service;

/// <summary>
/// Service jobs that reach an app, through the started service and the stand-in Qlik server
/// (the CLI tests' fixture: one connection to the stand-in and an API key).
/// </summary>
[Collection("XdgDataHome")]
public class ServiceStandInTests(CliFixture fixture) : IClassFixture<CliFixture>
{
    private const string Sales = "a1b2c3d4-0001-4a5b-8c9d-0123456789ab";

    /// <summary>
    /// Builds a new client for each test: element 1 of the fixture's options is the base address
    /// and element 3 is sent as the bearer token, so a change to that options layout breaks every
    /// test here.
    /// </summary>
    private HttpClient Client()
    {
        var client = new HttpClient { BaseAddress = new Uri(fixture.Options[1]) };
        client.DefaultRequestHeaders.Authorization = new("Bearer", fixture.Options[3]);
        return client;
    }

    /// <summary>
    /// Starts a collection of the Sales app and polls it every 500 ms, up to 120 times, which is
    /// about a minute plus request time. It returns the collector id once isReady is true, fails
    /// the test at once on isError using the service's error message, and otherwise throws a
    /// TimeoutException.
    /// </summary>
    private static async Task<string> Collect(HttpClient client)
    {
        var created = await client.PostAsJsonAsync("/api/v1/collectors", new { AppId = Sales, CollectorOptions = new { CollectCalcTime = false } });
        var id = (await created.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("id").GetString();
        for (var i = 0; i < 120; i++)
        {
            var state = await client.GetFromJsonAsync<JsonElement>("/api/v1/collectors/" + id);
            Assert.False(state.GetProperty("isError").GetBoolean(), state.GetProperty("errorMessage").GetString());
            // The id is checked for readiness here, so the null-forgiving return only covers a
            // response whose id property was null.
            if (state.GetProperty("isReady").GetBoolean()) return id!;
            await Task.Delay(500);
        }
        throw new TimeoutException("collection " + id);
    }

    [Fact]
    public async Task Master_measure_is_created_read_back_and_deleted()
    {
        using var client = Client();
        // Raw JSON keeps the engine's q-prefixed property names exactly as sent, without any
        // serializer naming policy.
        var body = "{\"qInfo\":{\"qType\":\"measure\"},\"qMeasure\":{\"qLabel\":\"Net\",\"qDef\":\"Sum(Sales)-Sum(Cost)\"},\"qMetaDef\":{\"title\":\"Net\"}}";
        var created = await client.PostAsync($"/api/v1/apps/{Sales}/measure", new StringContent(body, Encoding.UTF8, "application/json"));
        Assert.Equal(HttpStatusCode.Created, created.StatusCode);
        // The measure's own URL is built from the measureId returned by the create call and is
        // reused for the read, delete and final lookup.
        var url = $"/api/v1/apps/{Sales}/measure/" + (await created.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("measureId").GetString();

        var read = await client.GetFromJsonAsync<JsonElement>(url);
        Assert.Equal("Sum(Sales)-Sum(Cost)", read.GetProperty("qMeasure").GetProperty("qDef").GetString());

        Assert.Equal(HttpStatusCode.NoContent, (await client.DeleteAsync(url)).StatusCode);
        // After a 204 delete the same URL must give 404, which proves the measure is really gone.
        Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync(url)).StatusCode);
    }

    [Fact]
    public async Task Custom_rule_raises_a_flag_in_the_next_analysis()
    {
        using var client = Client();
        // The rule set is saved before Collect runs, because the flag is expected in the analysis
        // of that later collection.
        var rules = new { Rules = new[] { new { Name = "Sum variables", TargetMetaType = "VariableMeta", Conditions = new[] { new { PropertyName = "Def", Operator = "Contains", Value = "sum" } } } } };
        (await client.PutAsJsonAsync("/api/v1/customflags/rules", rules)).EnsureSuccessStatusCode();

        var flags = await client.GetFromJsonAsync<JsonElement>($"/api/v1/collectors/{await Collect(client)}/views/flags");
        // Exactly one flag in the view may be custom; Assert.Single fails on zero or on several.
        var custom = Assert.Single(flags.GetProperty("data").EnumerateArray(), f => f.GetProperty("isCustomFlag").GetBoolean());
        Assert.Equal("Sum variables", custom.GetProperty("customLabel").GetString());
        Assert.Equal("Variable: vTopSales", custom.GetProperty("refMetaName").GetString());
    }

    [Fact]
    public async Task App_group_run_resolves_its_member_and_the_summary_view_shows_it()
    {
        using var client = Client();
        // A ready collection of the app must exist before the group runs, so that the member can
        // resolve to this collector id.
        var collectorId = await Collect(client);
        var group = new { Name = "Sales", Members = new[] { new { AppId = Sales, AppName = "Sales Analysis", CollectionServer = "localhost" } } };
        var created = await client.PostAsJsonAsync("/api/v1/appgroups", group);
        Assert.Equal(HttpStatusCode.Created, created.StatusCode);
        var id = (await created.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("data").GetProperty("id").GetString();

        (await client.PostAsync($"/api/v1/appgroups/{id}/run", null)).EnsureSuccessStatusCode();
        var summary = (await client.GetFromJsonAsync<JsonElement>($"/api/v1/appgroups/{id}/views/summary")).GetProperty("data");
        Assert.Equal(1, summary.GetProperty("resolvedMemberCount").GetInt32());
        Assert.Equal(collectorId, summary.GetProperty("members")[0].GetProperty("resolvedCollectorId").GetString());
        // A positive distinct field count shows that the summary was built from the collected
        // model, not just from the group definition.
        Assert.True(summary.GetProperty("distinctFieldCount").GetInt32() > 0);
    }
}
