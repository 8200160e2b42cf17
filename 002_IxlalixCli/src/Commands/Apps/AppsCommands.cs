/*
 * Implements three async console commands that look up apps, an app's reload logs and the
 * available streams through an API client built from the parsed settings. Each command first
 * resolves the connection (the `--connection` value, or the first configured one when it is
 * omitted) and exits with 1 if none resolves. It then fetches its data and prints it as JSON or as
 * a table. Exit code 0 means the output was rendered, and 1 means an error was reported.
 */
using System.ComponentModel;
using Ixlalix.Cli.Infrastructure;
using Ixlalix.Cli.Rendering;
using Spectre.Console.Cli;

namespace Ixlalix.Cli.Commands.Apps;

public class AppsListCommand : AsyncCommand<AppsListCommand.Settings>
{
    /// <summary>
    /// Inherits the sort options from `SortableListSettings`, which `GetSortSpec` turns into the
    /// order used for both JSON and table output.
    /// </summary>
    public class Settings : SortableListSettings
    {
        [CommandOption("--stream")]
        [Description("Filter by stream or space name.")]
        public string? Stream { get; set; }

        [CommandOption("--json")]
        [Description("Output as JSON instead of a table.")]
        public bool Json { get; set; }

        [CommandOption("--connection|-c")]
        [Description("Connection ID or name. Uses first configured connection if omitted.")]
        public string ConnectionId { get; set; } = string.Empty;
    }

    public override async Task<int> ExecuteAsync(CommandContext context, Settings settings, CancellationToken cancellationToken)
    {
        var api = settings.CreateApiClient();
        var connectionId = await api.ResolveConnectionIdAsync(settings.ConnectionId, cancellationToken);
        // A null connection ID stops the command before any API call and gives exit code 1.
        if (connectionId is null) return 1;

        var root = await api.GetAppsAsync(connectionId, settings.Stream, cancellationToken);

        // API wraps results: { isSuccessful, data: { appIdentifiers: [...] }, message }
        if (!root.TryGetProperty("isSuccessful", out var success) || !success.GetBoolean())
        {
            // A missing `message` property falls back to null, so the error text reads "Unknown
            // error" instead of being blank.
            var message = root.TryGetProperty("message", out var msg) ? msg.GetString() : null;
            OutputWriter.Error($"Failed to list apps: {(string.IsNullOrEmpty(message) ? "Unknown error" : message)}");
            return 1;
        }

        // Unlike the success check above, `GetProperty` throws if `data` or `appIdentifiers` is
        // absent rather than returning an exit code.
        var data = root.GetProperty("data");
        var appIdentifiers = data.GetProperty("appIdentifiers");

        // Sorting runs before the output mode is chosen, so `--json` and the table show rows in
        // the same order.
        var sorted = JsonTableSorter.Sort(appIdentifiers, settings.GetSortSpec(), out var sortError);
        // On a sort error, the message is printed and nothing is rendered.
        if (sortError is not null)
        {
            OutputWriter.Error(sortError);
            return 1;
        }

        // The table always shows exactly these three fields, while JSON output keeps every field
        // of each entry.
        if (settings.Json)
            OutputWriter.RenderJson(sorted);
        else
            OutputWriter.RenderTable(sorted, new[] { "appId", "appName", "spaceOrStream" });

        return 0;
    }
}

public class AppsReloadLogsCommand : AsyncCommand<AppsReloadLogsCommand.Settings>
{
    public class Settings : BaseSettings
    {
        [CommandArgument(0, "<appId>")]
        [Description("The Qlik app ID.")]
        public string AppId { get; set; } = string.Empty;

        [CommandOption("--json")]
        [Description("Output as JSON instead of a table.")]
        public bool Json { get; set; }

        [CommandOption("--connection|-c")]
        [Description("Connection ID or name. Uses first configured connection if omitted.")]
        public string ConnectionId { get; set; } = string.Empty;
    }

    public override async Task<int> ExecuteAsync(CommandContext context, Settings settings, CancellationToken cancellationToken)
    {
        var api = settings.CreateApiClient();
        var connectionId = await api.ResolveConnectionIdAsync(settings.ConnectionId, cancellationToken);
        if (connectionId is null) return 1;

        // The response is rendered as returned, without the `isSuccessful` envelope check used by
        // the list command.
        var logs = await api.GetReloadLogsAsync(settings.AppId, connectionId, cancellationToken);

        // A null column list leaves the choice of table columns to `RenderTable`.
        if (settings.Json)
            OutputWriter.RenderJson(logs);
        else
            OutputWriter.RenderTable(logs, null);

        return 0;
    }
}

public class AppsStreamsCommand : AsyncCommand<AppsStreamsCommand.Settings>
{
    public class Settings : BaseSettings
    {
        [CommandOption("--json")]
        [Description("Output as JSON instead of a table.")]
        public bool Json { get; set; }

        [CommandOption("--connection|-c")]
        [Description("Connection ID or name. Uses first configured connection if omitted.")]
        public string ConnectionId { get; set; } = string.Empty;
    }

    public override async Task<int> ExecuteAsync(CommandContext context, Settings settings, CancellationToken cancellationToken)
    {
        var api = settings.CreateApiClient();
        var connectionId = await api.ResolveConnectionIdAsync(settings.ConnectionId, cancellationToken);
        if (connectionId is null) return 1;

        // The streams are fetched for the resolved connection only, with no filter or sort
        // options.
        var streams = await api.GetStreamsAsync(connectionId, cancellationToken);

        if (settings.Json)
            OutputWriter.RenderJson(streams);
        else
            OutputWriter.RenderTable(streams, null);

        return 0;
    }
}
