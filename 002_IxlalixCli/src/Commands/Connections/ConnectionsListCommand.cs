using System.ComponentModel;
using Spectre.Console.Cli;
using Ixlalix.Cli.Infrastructure;
using Ixlalix.Cli.Rendering;

namespace Ixlalix.Cli.Commands.Connections;

/// <summary>
/// Lists the configured connections, sorted by the shared sort options, as a table or as JSON.
/// </summary>
public class ConnectionsListCommand : AsyncCommand<ConnectionsListCommand.Settings>
{
    public class Settings : SortableListSettings
    {
        [CommandOption("--json")]
        [Description("Output as JSON instead of a table.")]
        public bool Json { get; set; }
    }

    public override async Task<int> ExecuteAsync(CommandContext context, Settings settings, CancellationToken cancellationToken)
    {
        var api = settings.CreateApiClient();
        var items = await api.GetConnectionsAsync(cancellationToken);
        var sorted = JsonTableSorter.Sort(items, settings.GetSortSpec(), out var sortError);
        if (sortError != null) { OutputWriter.Error(sortError); return 1; }

        if (settings.Json)
        {
            OutputWriter.RenderJson(sorted);
            return 0;
        }

        OutputWriter.RenderTable(sorted, new[] { "id", "name", "connectionType", "host", "port", "useForAnalysis" });
        return 0;
    }
}
