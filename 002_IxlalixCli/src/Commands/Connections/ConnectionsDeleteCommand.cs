using System.ComponentModel;
using Spectre.Console.Cli;
using Ixlalix.Cli.Infrastructure;
using Ixlalix.Cli.Rendering;

namespace Ixlalix.Cli.Commands.Connections;

/// <summary>
/// Permanently deletes a connection, found by ID or name.
/// </summary>
public class ConnectionsDeleteCommand : AsyncCommand<ConnectionsDeleteCommand.Settings>
{
    public class Settings : BaseSettings
    {
        [CommandArgument(0, "<id>")]
        [Description("Connection ID or name to delete.")]
        public string Id { get; set; } = "";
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
        var id = match.Value.GetProperty("id").GetString()!;
        await api.DeleteConnectionAsync(id, cancellationToken);
        OutputWriter.Success($"Deleted connection {id}.");
        return 0;
    }
}
