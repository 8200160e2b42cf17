/*
 * Starts a new collection for an app and, unless --no-wait is set, follows it to the end. After
 * resolving the connection, it creates the collector and reads its id from the response. It then
 * polls that collector once a second behind a progress bar until the collector reports completion
 * or an error. A final fetch decides the exit code: 1 with the server's error message, or 0 with
 * the app name and flag count.
 */
using System.ComponentModel;
using System.Text.Json;
using Spectre.Console;
using Spectre.Console.Cli;
using Ixlalix.Cli.Infrastructure;
using Ixlalix.Cli.Rendering;

namespace Ixlalix.Cli.Commands.Collectors;

public class CollectorsCreateCommand : AsyncCommand<CollectorsCreateCommand.Settings>
{
    public class Settings : BaseSettings
    {
        [CommandArgument(0, "<appId>")]
        [Description("The Qlik app ID to collect.")]
        public string AppId { get; set; } = "";

        [CommandOption("--connection|-c")]
        [Description("Connection ID or name. Uses first configured connection if omitted.")]
        public string ConnectionId { get; set; } = "";

        [CommandOption("--description")]
        [Description("Optional description for this collection.")]
        public string? Description { get; set; }

        [CommandOption("--no-calctime")]
        [Description("Skip calculation time collection.")]
        public bool NoCalcTime { get; set; }

        [CommandOption("--bookmark")]
        [Description("Apply a bookmark by name before collecting.")]
        public string? Bookmark { get; set; }

        [CommandOption("--timeout")]
        [Description("Qlik engine timeout in seconds (default: 90).")]
        public int Timeout { get; set; }

        [CommandOption("--no-wait")]
        [Description("Return immediately after creating the collection (do not wait for completion).")]
        public bool NoWait { get; set; }
    }

    public override async Task<int> ExecuteAsync(CommandContext context, Settings settings, CancellationToken cancellationToken)
    {
        var api = settings.CreateApiClient();

        var resolvedConnectionId = await api.ResolveConnectionIdAsync(settings.ConnectionId, cancellationToken);
        if (resolvedConnectionId == null)
        {
            OutputWriter.Error("No connections configured. Use the IXLALIX UI to add a connection.");
            return 1;
        }
        AnsiConsole.MarkupLine($"Creating collection for app [bold]{Markup.Escape(settings.AppId)}[/]...");

        // Calc-time collection is sent as true unless --no-calctime is given. A timeout of 0 or
        // less, which is what an omitted --timeout gives, is passed as null.
        var created = await api.CreateCollectorAsync(
            settings.AppId,
            resolvedConnectionId,
            settings.Description,
            !settings.NoCalcTime,
            settings.Bookmark,
            settings.Timeout > 0 ? settings.Timeout : null,
            cancellationToken);

        // GetProperty throws if the create response has no id. The id is the key for every poll
        // below and is the only output under --no-wait.
        var id = created.GetProperty("id").GetString()!;

        if (settings.NoWait)
        {
            // Prints the bare id and returns 0 without checking the collection's outcome.
            AnsiConsole.WriteLine(id);
            return 0;
        }

        await AnsiConsole.Progress()
            .AutoRefresh(true)
            .StartAsync(async ctx =>
            {
                var task = ctx.AddTask("Collecting...", autoStart: true, maxValue: 100);
                task.MaxValue = 100;

                while (true)
                {
                    // The delay comes before the first poll, so the bar always waits at least a
                    // second. A cancelled token ends the wait with an exception.
                    await Task.Delay(1000, cancellationToken);
                    var current = await api.GetCollectorAsync(id, cancellationToken);
                    var progress = current.GetProperty("progress").GetDouble();
                    var status = current.GetProperty("status").GetString() ?? "";
                    // Progress is read as a 0–1 fraction and scaled to the bar's 0–100 range, so
                    // 0.42 shows as 42. The status is escaped so brackets in it are not parsed as
                    // Spectre markup.
                    task.Value = progress * 100;
                    task.Description = Markup.Escape(status);

                    // There is no timeout here. The loop exits only on a completed or error flag,
                    // or through cancellation.
                    if (current.GetProperty("isCompleted").GetBoolean()) break;
                    if (current.GetProperty("isError").GetBoolean()) break;
                }

                task.Value = 100;
            });

        // The loop's last response stays inside the lambda, so the collector is fetched again to
        // decide the outcome.
        var result = await api.GetCollectorAsync(id, cancellationToken);
        var isError = result.GetProperty("isError").GetBoolean();

        if (isError)
        {
            // Falls back to "Unknown error" both when errorMessage is absent and when it is JSON
            // null.
            var errMsg = result.TryGetProperty("errorMessage", out var em) ? em.GetString() ?? "Unknown error" : "Unknown error";
            OutputWriter.Error($"Collection failed: {errMsg}");
            return 1;
        }

        OutputWriter.Success($"Collection complete. ID: {id}");
        // appName and flagCount are optional. Missing values print as empty text and 0.
        var appName = result.TryGetProperty("appName", out var an) ? an.GetString() ?? "" : "";
        var flagCount = result.TryGetProperty("flagCount", out var fc) ? fc.GetInt32() : 0;
        AnsiConsole.MarkupLine($"  App: [bold]{Markup.Escape(appName)}[/]  Flags: [bold]{flagCount}[/]");
        return 0;
    }
}
