/*
 * Displays one view of a collection as a table, as JSON, or saved to a file. The view is requested
 * first. If the server answers with a conflict and --load is set, LoadAndWaitAsync loads the
 * collection and polls it until it finishes or times out, and the view is requested once more.
 * Without --load the conflict propagates out of the command.
 */
using System.ComponentModel;
using System.Text.Json;
using Spectre.Console;
using Spectre.Console.Cli;
using Ixlalix.Cli.Infrastructure;
using Ixlalix.Cli.Rendering;

namespace Ixlalix.Cli.Commands.Collectors;

public class CollectorsViewCommand : AsyncCommand<CollectorsViewCommand.Settings>
{
    public class Settings : BaseSettings
    {
        [CommandArgument(0, "<collectorId>")]
        [Description("The collection ID.")]
        public string CollectorId { get; set; } = "";

        [CommandArgument(1, "<view>")]
        [Description("The view type to display (e.g. sheets, tables, fields, flags, script, variables...).")]
        public string View { get; set; } = "";

        [CommandOption("--json")]
        [Description("Output as JSON instead of a table.")]
        public bool Json { get; set; }

        [CommandOption("--output|-o")]
        [Description("Write output to a file instead of the console.")]
        public string? Output { get; set; }

        [CommandOption("--load")]
        [Description("If the collection is not ready, load it and wait for analysis to complete before displaying the view.")]
        public bool Load { get; set; }

        /// <summary>
        /// Seconds counted from when polling starts, and used only on the --load path. A value of 0
        /// or less still polls once before giving up.
        /// </summary>
        [CommandOption("--timeout")]
        [Description("Maximum time in seconds to wait for the collection to become ready when --load is used (default: 120).")]
        public int Timeout { get; set; } = 120;
    }

    public override async Task<int> ExecuteAsync(CommandContext context, Settings settings, CancellationToken cancellationToken)
    {
        var api = settings.CreateApiClient();

        JsonElement data;
        try
        {
            data = await api.GetViewAsync(settings.CollectorId, settings.View, cancellationToken);
        }
        catch (ApiConflictException) when (settings.Load)
        {
            // Progress is hidden under --json so the console carries only JSON. On a timeout or a
            // failed collection, the helper has already printed the error, and the command exits
            // 1.
            if (!await LoadAndWaitAsync(api, settings.CollectorId, settings.Timeout, showProgress: !settings.Json, cancellationToken))
                return 1;
            data = await api.GetViewAsync(settings.CollectorId, settings.View, cancellationToken);
        }

        // --output takes precedence over both --json and the table. The file always gets indented
        // JSON.
        if (!string.IsNullOrEmpty(settings.Output))
        {
            var json = JsonSerializer.Serialize(data, new JsonSerializerOptions { WriteIndented = true });
            OutputWriter.WriteToFile(settings.Output, json);
            return 0;
        }

        if (settings.Json)
        {
            OutputWriter.RenderJson(data);
        }
        else
        {
            OutputWriter.RenderTable(data);
        }

        return 0;
    }

    /// <summary>
    /// Returns true only when the collection finished without its error flag set. The timeout and
    /// error outcomes each print their own message before returning false.
    /// </summary>
    private static async Task<bool> LoadAndWaitAsync(
        IxlalixApiClient api,
        string id,
        int timeoutSeconds,
        bool showProgress,
        CancellationToken cancellationToken)
    {
        // A conflict from the load request is ignored and polling goes ahead, so a load already
        // underway is waited on instead of failing.
        try { await api.LoadCollectorAsync(id, cancellationToken); }
        catch (ApiConflictException) { /* already loading, just poll */ }

        var deadline = DateTime.UtcNow.AddSeconds(timeoutSeconds);
        // Stays default, with ValueKind Undefined, when PollUntilDoneAsync hits the deadline. That
        // Undefined kind is how a timeout is recognised below.
        JsonElement final = default;

        if (showProgress)
        {
            await AnsiConsole.Progress()
                .AutoRefresh(true)
                .StartAsync(async ctx =>
                {
                    var task = ctx.AddTask("Loading collection...", autoStart: true, maxValue: 100);
                    task.MaxValue = 100;

                    final = await PollUntilDoneAsync(api, id, deadline, current =>
                    {
                        task.Value = current.GetProperty("progress").GetDouble() * 100;
                        task.Description = Markup.Escape(current.GetProperty("status").GetString() ?? "");
                    }, cancellationToken);

                    task.Value = 100;
                });
        }
        else
        {
            final = await PollUntilDoneAsync(api, id, deadline, _ => { }, cancellationToken);
        }

        if (final.ValueKind == JsonValueKind.Undefined)
        {
            OutputWriter.Error($"Collection {id} did not become ready within {timeoutSeconds} seconds. Increase --timeout or check the collection status.");
            return false;
        }

        var isError = final.GetProperty("isError").GetBoolean();
        if (isError)
        {
            var errMsg = final.TryGetProperty("errorMessage", out var em) ? em.GetString() ?? "Unknown error" : "Unknown error";
            OutputWriter.Error($"Collection failed: {errMsg}");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Fetches the collector repeatedly and passes each response to onPoll. Returns the first
    /// response with its completed or error flag set, or default once the deadline has passed.
    /// </summary>
    private static async Task<JsonElement> PollUntilDoneAsync(
        IxlalixApiClient api,
        string id,
        DateTime deadline,
        Action<JsonElement> onPoll,
        CancellationToken cancellationToken)
    {
        while (true)
        {
            var current = await api.GetCollectorAsync(id, cancellationToken);
            onPoll(current);

            // The done check runs before the deadline check, so a finished response that arrives
            // after the deadline still counts as done.
            if (current.GetProperty("isCompleted").GetBoolean() || current.GetProperty("isError").GetBoolean())
                return current;

            if (DateTime.UtcNow >= deadline)
                return default;

            // Here the first fetch is immediate and the one-second wait comes between polls.
            // Cancellation ends the wait with an exception.
            await Task.Delay(1000, cancellationToken);
        }
    }
}
