/*
 * Prints the server's collector status, a single element requested without any id, as JSON with
 * --json or as key/value pairs otherwise. There is no failure branch here. The command returns 0
 * once the fetch and render return.
 */
using System.ComponentModel;
using System.Text.Json;
using Spectre.Console.Cli;
using Ixlalix.Cli.Infrastructure;
using Ixlalix.Cli.Rendering;

namespace Ixlalix.Cli.Commands.Collectors;

public class CollectorsStatusCommand : AsyncCommand<CollectorsStatusCommand.Settings>
{
    public class Settings : BaseSettings
    {
        [CommandOption("--json")]
        [Description("Output as JSON instead of a table.")]
        public bool Json { get; set; }
    }

    public override async Task<int> ExecuteAsync(CommandContext context, Settings settings, CancellationToken cancellationToken)
    {
        var api = settings.CreateApiClient();
        var cal = await api.GetCollectorStatusAsync(cancellationToken);

        if (settings.Json)
        {
            OutputWriter.RenderJson(cal);
            return 0;
        }

        OutputWriter.RenderKeyValue(cal);
        return 0;
    }
}
