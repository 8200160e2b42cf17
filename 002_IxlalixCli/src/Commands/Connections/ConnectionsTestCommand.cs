/*
 * Tests a saved connection given by id or name. The lookup supplies the real id and a display
 * name, and the full connection record is then fetched by that id. That record is sent to the test
 * endpoint. The reply's isSuccessful flag picks exit code 0 or 1, and the server's message is
 * printed either way.
 */
using System.ComponentModel;
using System.Text.Json;
using Spectre.Console;
using Spectre.Console.Cli;
using Ixlalix.Cli.Infrastructure;
using Ixlalix.Cli.Rendering;

namespace Ixlalix.Cli.Commands.Connections;

public class ConnectionsTestCommand : AsyncCommand<ConnectionsTestCommand.Settings>
{
    public class Settings : BaseSettings
    {
        [CommandArgument(0, "<id>")]
        [Description("Connection ID or name to test.")]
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
        // Falls back to the text the user typed when the match has no name or a null one.
        var name = match.Value.TryGetProperty("name", out var nm) ? nm.GetString() ?? settings.Id : settings.Id;
        var connection = await api.GetConnectionAsync(id, cancellationToken);
        AnsiConsole.MarkupLine($"Testing connection [bold]{Markup.Escape(name)}[/]...");
        var result = await api.TestConnectionAsync(connection, cancellationToken);

        var success = result.GetProperty("isSuccessful").GetBoolean();
        var msg = result.TryGetProperty("message", out var m) ? m.GetString() ?? "" : "";

        if (success)
        {
            OutputWriter.Success($"Connection OK: {msg}");
            return 0;
        }

        OutputWriter.Error($"Connection failed: {msg}");
        return 1;
    }
}
