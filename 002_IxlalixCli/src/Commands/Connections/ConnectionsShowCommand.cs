using System.ComponentModel;
using Spectre.Console.Cli;
using Ixlalix.Cli.Infrastructure;
using Ixlalix.Cli.Rendering;

namespace Ixlalix.Cli.Commands.Connections;

/// <summary>
/// Shows one connection, found by ID or name, as key-value rows or as raw JSON.
/// </summary>
public class ConnectionsShowCommand : AsyncCommand<ConnectionsShowCommand.Settings>
{
    public class Settings : BaseSettings
    {
        [CommandArgument(0, "<id>")]
        [Description("Connection ID or name.")]
        public string Id { get; set; } = "";

        [CommandOption("--json")]
        [Description("Output as JSON instead of a table.")]
        public bool Json { get; set; }
    }

    public override async Task<int> ExecuteAsync(CommandContext context, Settings settings, CancellationToken cancellationToken)
    {
        var api = settings.CreateApiClient();
        var match = await api.FindConnectionAsync(settings.Id, cancellationToken);
        if (match == null)
        {
            OutputWriter.Error($"Connection '{settings.Id}' not found.");
            return 1;
        }
        var connection = await api.GetConnectionAsync(match.Value.GetProperty("id").GetString()!, cancellationToken);

        if (settings.Json)
        {
            OutputWriter.RenderJson(connection);
            return 0;
        }

        OutputWriter.RenderKeyValue(connection);
        return 0;
    }
}
