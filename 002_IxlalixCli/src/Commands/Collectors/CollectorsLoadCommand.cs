/*
 * Asks the server to load one collection by id and prints a success line with exit code 0 once the
 * call returns. It does not wait for loading to finish, unlike the --load path of the view
 * command.
 */
using System.ComponentModel;
using Spectre.Console.Cli;
using Ixlalix.Cli.Infrastructure;
using Ixlalix.Cli.Rendering;

namespace Ixlalix.Cli.Commands.Collectors;

public class CollectorsLoadCommand : AsyncCommand<CollectorsLoadCommand.Settings>
{
    public class Settings : BaseSettings
    {
        [CommandArgument(0, "<collectorId>")]
        [Description("The collection ID to load.")]
        public string CollectorId { get; set; } = "";
    }

    public override async Task<int> ExecuteAsync(CommandContext context, Settings settings, CancellationToken cancellationToken)
    {
        var api = settings.CreateApiClient();
        await api.LoadCollectorAsync(settings.CollectorId, cancellationToken);
        OutputWriter.Success($"Loaded collection {settings.CollectorId}.");
        return 0;
    }
}
