/*
 * Deletes one collection by id through the API client, with no prompt or prior lookup. It prints a
 * success line and returns exit code 0 once the delete call returns.
 */
using System.ComponentModel;
using Spectre.Console.Cli;
using Ixlalix.Cli.Infrastructure;
using Ixlalix.Cli.Rendering;

namespace Ixlalix.Cli.Commands.Collectors;

public class CollectorsDeleteCommand : AsyncCommand<CollectorsDeleteCommand.Settings>
{
    public class Settings : BaseSettings
    {
        [CommandArgument(0, "<collectorId>")]
        [Description("The collection ID to delete.")]
        public string CollectorId { get; set; } = "";
    }

    public override async Task<int> ExecuteAsync(CommandContext context, Settings settings, CancellationToken cancellationToken)
    {
        var api = settings.CreateApiClient();
        await api.DeleteCollectorAsync(settings.CollectorId, cancellationToken);
        OutputWriter.Success($"Deleted collection {settings.CollectorId}.");
        return 0;
    }
}
