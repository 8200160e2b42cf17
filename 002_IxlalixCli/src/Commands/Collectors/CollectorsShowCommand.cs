/*
 * Shows the full detail record of one collection, fetched with the same GetCollectorAsync call the
 * polling commands use. --json prints the element as JSON. Otherwise RenderKeyValue lays the
 * single object out as key/value pairs.
 */
using System.ComponentModel;
using System.Text.Json;
using Spectre.Console.Cli;
using Ixlalix.Cli.Infrastructure;
using Ixlalix.Cli.Rendering;

namespace Ixlalix.Cli.Commands.Collectors;

public class CollectorsShowCommand : AsyncCommand<CollectorsShowCommand.Settings>
{
    public class Settings : BaseSettings
    {
        [CommandArgument(0, "<collectorId>")]
        [Description("The collection ID.")]
        public string CollectorId { get; set; } = "";

        [CommandOption("--json")]
        [Description("Output as JSON instead of a table.")]
        public bool Json { get; set; }
    }

    public override async Task<int> ExecuteAsync(CommandContext context, Settings settings, CancellationToken cancellationToken)
    {
        var api = settings.CreateApiClient();
        var detail = await api.GetCollectorAsync(settings.CollectorId, cancellationToken);

        if (settings.Json)
        {
            OutputWriter.RenderJson(detail);
            return 0;
        }

        OutputWriter.RenderKeyValue(detail);
        return 0;
    }
}
