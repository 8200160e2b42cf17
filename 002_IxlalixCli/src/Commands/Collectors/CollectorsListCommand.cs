/*
 * Lists all collections, ordered by the sort specification from settings.GetSortSpec(), as JSON or
 * as a table. JsonTableSorter reports an invalid specification through its out parameter. That
 * stops the command with exit code 1 before any output. The table uses a fixed list of seven
 * columns, while JSON output is given the sorted items with no column list.
 */
using System.ComponentModel;
using System.Text.Json;
using Spectre.Console.Cli;
using Ixlalix.Cli.Infrastructure;
using Ixlalix.Cli.Rendering;

namespace Ixlalix.Cli.Commands.Collectors;

public class CollectorsListCommand : AsyncCommand<CollectorsListCommand.Settings>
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
        var items = await api.GetCollectorsAsync(cancellationToken);
        var sorted = JsonTableSorter.Sort(items, settings.GetSortSpec(), out var sortError);
        if (sortError != null) { OutputWriter.Error(sortError); return 1; }

        if (settings.Json)
        {
            OutputWriter.RenderJson(sorted);
            return 0;
        }

        var columns = new[] { "id", "appName", "status", "collectionServer", "flagCount", "collectionStart", "completedDateTime" };
        OutputWriter.RenderTable(sorted, columns);
        return 0;
    }
}
