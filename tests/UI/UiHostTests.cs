/*
 * Tests the UI project's services and Blazor components against the running service. The UI host
 * is built once and shared, and each test takes a fresh scope from it through Ui. Collect starts a
 * collection over HTTP but waits through the UI's IAnalysisService, so the UI's client is tested
 * too. The bUnit tests fall back to the UI's services, so the components call the real service.
 */
using Bunit;
using Microsoft.AspNetCore.HeaderPropagation;
using Microsoft.Extensions.Primitives;
using Ixlalix.Tests.Cli;
using Ixlalix.UI.Service;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using System.Net.Http.Json;
using System.Text.Json;

namespace Ixlalix.Tests.UI;

/// <summary>The UI's own services and pages against the started service and stand-in (CliFixture).</summary>
[Collection("XdgDataHome")]
public class UiHostTests(CliFixture fixture) : IClassFixture<CliFixture>
{
    /// <summary>
    /// Static, so every test in the class shares one UI host. It is built lazily on the first call
    /// to Ui.
    /// </summary>
    private static IHost? _ui;
    private IServiceProvider Ui()
    {
        // Each call opens a new scope, so scoped services are not shared between calls.
        var services = (_ui ??= Ixlalix.UI.Program.CreateHostBuilder([]).Build()).Services.CreateScope().ServiceProvider;
        // Outside an HTTP request nothing sets the propagated headers (the circuit does in the running UI).
        services.GetRequiredService<HeaderPropagationValues>().Headers = new Dictionary<string, StringValues>();
        return services;
    }

    private HttpClient Client()
    {
        var client = new HttpClient { BaseAddress = new Uri(fixture.Options[1]) };
        client.DefaultRequestHeaders.Authorization = new("Bearer", fixture.Options[3]);
        return client;
    }

    /// <summary>Starts a collection of the app through the service and waits until the UI sees it ready.</summary>
    private async Task<string> Collect(HttpClient client, string appId)
    {
        var created = await client.PostAsJsonAsync("/api/v1/collectors", new { AppId = appId, CollectorOptions = new { } });
        var id = (await created.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("id").GetString()!;
        var analysis = Ui().GetRequiredService<IAnalysisService>();
        // Waits up to 120 × 500 ms, about a minute. The null-conditional check keeps polling while
        // the collector is not yet known, that is, while GetCollector returns null.
        for (var i = 0; i < 120 && (await analysis.GetCollector(id))?.IsReady != true; i++) await Task.Delay(500);
        return id;
    }

    [Fact]
    public async Task App_list_streams_the_connections_apps_from_the_service()
    {
        var names = new List<string>();
        // The app list arrives in pages, and the names of every page are gathered.
        await foreach (var page in Ui().GetRequiredService<IAnalysisService>().GetAppListStreaming(true))
            names.AddRange(page.AppIdentifiers.Select(a => a.AppName));
        Assert.Contains("Sales Analysis", names);
    }

    [Fact]
    public async Task Analysis_gets_the_flags_of_a_collection()
    {
        using var client = Client();
        var id = await Collect(client, "a1b2c3d4-0002-4a5b-8c9d-0123456789ab");
        var analysis = Ui().GetRequiredService<IAnalysisService>();

        var flags = await analysis.GetViewAsync<Ixlalix.Shared.ViewModels.AnalysisFlagViewModel>(id);
        var expected = (await client.GetFromJsonAsync<JsonElement>($"/api/v1/collectors/{id}/views/flags")).GetProperty("data").GetArrayLength();
        Assert.True(expected > 0);
        // The UI service must return exactly as many flags as the service's own flags view.
        Assert.Equal(expected, flags.Count());
    }

    [Fact]
    public async Task Dimension_labels_are_the_links_that_open_their_details()
    {
        using var client = Client();
        var id = await Collect(client, "a1b2c3d4-0001-4a5b-8c9d-0123456789ab");

        using var ctx = new BunitContext();
        // Loose mode answers any JavaScript call the components make with a default value instead
        // of failing the render.
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        ctx.Services.AddFallbackServiceProvider(Ui());
        // The analysis page cascades the collection's flags to the views' flag cells.
        var view = ctx.Render<Microsoft.AspNetCore.Components.CascadingValue<List<Ixlalix.Shared.ViewModels.AnalysisFlagViewModel>>>(p => p
            .Add(c => c.Value, []).AddChildContent<Ixlalix.UI.Components.DimensionsView>(d => d.Add(v => v.CollectorId, id)));
        // Retries for up to 10 seconds while the view loads its data asynchronously.
        view.WaitForAssertion(() => Assert.Contains(view.FindAll("td span a"), a => a.TextContent == "Region"), TimeSpan.FromSeconds(10));
        // UnhandledException completes only if the renderer met an exception, and its message then
        // becomes the failure text.
        Assert.False(ctx.Renderer.UnhandledException.IsCompleted, ctx.Renderer.UnhandledException.IsCompleted ? ctx.Renderer.UnhandledException.Result.Message : "");
    }

    [Fact]
    public void App_group_form_without_a_name_says_it_is_required()
    {
        using var ctx = new BunitContext();
        ctx.Services.AddFallbackServiceProvider(Ui());
        var page = ctx.Render<Ixlalix.UI.Pages.Analyze.PageAppGroups>();
        // Retries the click until the Create button has rendered.
        page.WaitForAssertion(() => page.FindAll("button").First(b => b.TextContent == "Create").Click());
        page.FindAll("button").First(b => b.TextContent.Contains("Update")).Click();
        // Submitting with no group name must show this validation message.
        page.WaitForAssertion(() => Assert.Equal("Group name is required.", page.Find(".text-danger").TextContent));
    }
}
